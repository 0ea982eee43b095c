// Stand-in for Xamarin.Forms' runtime XAML loader (not served here): builds a page's tree from its embedded .xaml by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var assembly = callingType.Assembly;
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
            {
                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    var root = XDocument.Load(stream).Root;
                    if ((string)root.Attribute(XamlLoader.X + "Class") == callingType.FullName)
                    {
                        new XamlLoader(view, assembly).Load(root);
                        return view;
                    }
                }
            }
            throw new FileNotFoundException("No embedded XAML has x:Class " + callingType.FullName);
        }
    }

    class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly XNamespace Forms = "http://xamarin.com/schemas/2014/forms";
        readonly object root;
        readonly Assembly local;
        Dictionary<string, object> scope = new Dictionary<string, object>();

        public XamlLoader(object root, Assembly local)
        {
            this.root = root;
            this.local = local;
        }

        public void Load(XElement element)
        {
            if (root is Element rootElement)
            {
                rootElement.NameScope = scope;
            }
            Fill(root, element);
        }

        object Create(XElement element)
        {
            var type = ResolveType(element.Name);
            if (type == typeof(DataTemplate))
            {
                var content = element.Elements().First();
                return new DataTemplate(() => CreateTemplateContent(content));
            }
            var instance = Activator.CreateInstance(type);
            Fill(instance, element);
            return instance;
        }

        object CreateTemplateContent(XElement content)
        {
            var outer = scope;
            scope = new Dictionary<string, object>();
            var instance = Create(content);
            ((Element)instance).NameScope = scope;
            scope = outer;
            return instance;
        }

        void Fill(object instance, XElement element)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == X + "Name")
                {
                    scope[attribute.Value] = instance;
                }
                else if (attribute.Name.Namespace == XNamespace.None)
                {
                    SetMember(instance, attribute.Name.LocalName, attribute.Value);
                }
            }
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot > 0)
                {
                    SetPropertyElement(instance, child.Name.LocalName.Substring(dot + 1), child);
                }
                else
                {
                    var content = instance.GetType().GetCustomAttribute<ContentPropertyAttribute>();
                    if (content == null)
                    {
                        ((IList)instance).Add(Create(child));
                    }
                    else
                    {
                        AddOrSet(instance, instance.GetType().GetProperty(content.Name), Create(child));
                    }
                }
            }
        }

        void SetPropertyElement(object instance, string name, XElement element)
        {
            var property = instance.GetType().GetProperty(name);
            if (typeof(ResourceDictionary).IsAssignableFrom(property.PropertyType))
            {
                var resources = (ResourceDictionary)property.GetValue(instance);
                var items = element.Elements();
                foreach (var item in items.Count() == 1 && items.First().Name.LocalName == "ResourceDictionary" ? items.First().Elements() : items)
                {
                    var key = (string)item.Attribute(X + "Key");
                    var value = Create(item);
                    if (key == null)
                    {
                        resources.Add((Style)value);
                    }
                    else
                    {
                        resources[key] = value;
                    }
                }
                return;
            }
            foreach (var item in element.Elements())
            {
                AddOrSet(instance, property, Create(item));
            }
        }

        static void AddOrSet(object instance, PropertyInfo property, object value)
        {
            if (!property.PropertyType.IsInstanceOfType(value) && property.GetValue(instance) is IList list)
            {
                list.Add(value);
            }
            else
            {
                property.SetValue(instance, value);
            }
        }

        void SetMember(object instance, string name, string text)
        {
            var dot = name.IndexOf('.');
            if (dot > 0)
            {
                var owner = ResolveType(Forms + name.Substring(0, dot));
                var attached = (BindableProperty)owner.GetField(name.Substring(dot + 1) + "Property").GetValue(null);
                ((BindableObject)instance).SetValue(attached, XamlConvert.To(text, attached.ReturnType));
                return;
            }
            var type = instance.GetType();
            var eventInfo = type.GetEvent(name);
            if (eventInfo != null)
            {
                var handler = root.GetType().GetMethod(text, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                eventInfo.AddEventHandler(instance, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, handler));
                return;
            }
            // Only the text after "{Binding" is used, trimmed, as the binding path, so "{Binding
            // Path=Name, Mode=TwoWay}" gives the path "Path=Name, Mode=TwoWay". Xamarin.Forms'
            // binding extension instead parses Path, Mode, Converter and its other named
            // arguments.
            if (text.StartsWith("{Binding", StringComparison.Ordinal))
            {
                ((BindableObject)instance).SetBinding(name, text.Substring(8).TrimEnd('}').Trim());
                return;
            }
            var property = type.GetProperties().First(p => p.Name == name);
            object value = text;
            if (text.StartsWith("{StaticResource ", StringComparison.Ordinal))
            {
                value = FindResource(text.Substring(16).TrimEnd('}').Trim());
            }
            property.SetValue(instance, XamlConvert.To(value, property.PropertyType));
        }

        object FindResource(string key)
        {
            // A static resource is looked up only in the root page's or application's own
            // Resources and then in Application.Current.Resources. Xamarin.Forms also searches the
            // Resources of each enclosing element in the tree being built.
            var own = (root as VisualElement)?.Resources ?? (root as Application)?.Resources;
            if (own != null && own.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }

        Type ResolveType(XName name)
        {
            var ns = name.NamespaceName;
            if (name.Namespace == Forms)
            {
                return XamlConvert.FormsType(name.LocalName);
            }
            var parts = ns.Split(';');
            var typeName = parts[0].Substring("clr-namespace:".Length) + "." + name.LocalName;
            var assembly = parts.Length > 1 ? Assembly.Load(new AssemblyName(parts[1].Substring("assembly=".Length))) : local;
            return assembly.GetType(typeName, true);
        }
    }

    /// <summary>The attribute conversions that the app's XAML and bindings need.</summary>
    static class XamlConvert
    {
        internal static Type FormsType(string name)
        {
            return typeof(Element).Assembly.GetType("Xamarin.Forms." + name, true);
        }

        public static object To(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (!(value is string text))
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            var invariant = CultureInfo.InvariantCulture;
            var parts = text.Split(',').Select(p => p.Trim()).ToArray();
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(Color) && text.StartsWith("#"))
            {
                return Color.FromHex(text);
            }
            if (type == typeof(Thickness))
            {
                var sizes = parts.Select(p => double.Parse(p, invariant)).ToArray();
                return sizes.Length == 1 ? new Thickness(sizes[0]) : sizes.Length == 2 ? new Thickness(sizes[0], sizes[1]) : new Thickness(sizes[0], sizes[1], sizes[2], sizes[3]);
            }
            if (type == typeof(GridLength))
            {
                return text == "Auto" ? GridLength.Auto
                    : text.EndsWith("*") ? new GridLength(text == "*" ? 1 : double.Parse(text.TrimEnd('*'), invariant), GridUnitType.Star)
                    : new GridLength(double.Parse(text, invariant));
            }
            if (type == typeof(DateTime))
            {
                return DateTime.Parse(text, invariant);
            }
            if (type == typeof(Type))
            {
                return FormsType(text);
            }
            if (type == typeof(IList<string>))
            {
                return text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            // Any named font size such as "Large" becomes the fixed value -1 here. Xamarin.Forms
            // converts it to a platform-dependent size through Device.GetNamedSize.
            if (type == typeof(double) && Enum.TryParse(text, out NamedSize _))
            {
                return -1d;
            }
            var named = (object)type.GetField(text, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            if (named != null)
            {
                return named;
            }
            var implicitOperator = type.GetMethod("op_Implicit", new[] { typeof(string) });
            if (implicitOperator != null)
            {
                return implicitOperator.Invoke(null, new object[] { text });
            }
            return Convert.ChangeType(text, type, invariant);
        }
    }
}
