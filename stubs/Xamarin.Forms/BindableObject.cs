// Stand-in for Xamarin.Forms (not served here): properties, bindings and the element tree.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public sealed class BindableProperty
    {
        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
        {
            return new BindableProperty { PropertyName = propertyName, ReturnType = returnType, DefaultValue = defaultValue };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue);
        }
    }

    public class BindableObject
    {
        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        readonly Dictionary<string, string> bindings = new Dictionary<string, string>();
        object bindingContext;
        bool bindingContextSet;

        public object BindingContext
        {
            get { return bindingContextSet ? bindingContext : InheritedBindingContext; }
            set
            {
                bindingContext = value;
                bindingContextSet = true;
                OnBindingContextChanged();
            }
        }

        internal virtual object InheritedBindingContext => null;

        internal bool HasOwnBindingContext => bindingContextSet;

        protected virtual void OnBindingContextChanged()
        {
            var context = BindingContext;
            foreach (var binding in bindings)
            {
                ApplyBinding(binding.Key, binding.Value, context);
            }
        }

        /// <summary>
        /// Only stores the value, unlike Xamarin.Forms, which also raises PropertyChanged and
        /// pushes the new value through the property's bindings.
        /// </summary>
        public void SetValue(BindableProperty property, object value)
        {
            values[property] = value;
        }

        public object GetValue(BindableProperty property)
        {
            return values.TryGetValue(property, out var value) ? value : property.DefaultValue;
        }

        public void SetBinding(BindableProperty targetProperty, string path)
        {
            SetBinding(targetProperty.PropertyName, path);
        }

        internal void SetBinding(string propertyName, string path)
        {
            bindings[propertyName] = path;
            ApplyBinding(propertyName, path, BindingContext);
        }

        /// <summary>
        /// Walks the path by reflection only when the binding or the context is set. Unlike
        /// Xamarin.Forms, it does not follow later PropertyChanged events from the source, so a
        /// change made afterwards is not carried over. The target is first looked up as a CLR
        /// property and set through its setter. Failing that, the static field named after it is
        /// used: for example, "Text" becomes Label.TextProperty.
        /// </summary>
        void ApplyBinding(string propertyName, string path, object context)
        {
            if (context == null)
            {
                return;
            }
            object value = context;
            foreach (var part in (path ?? ".").Split('.').Where(p => p.Length > 0))
            {
                value = value?.GetType().GetProperty(part)?.GetValue(value);
            }
            var clr = GetType().GetProperty(propertyName);
            if (clr != null)
            {
                clr.SetValue(this, Xaml.XamlConvert.To(value, clr.PropertyType));
                return;
            }
            var field = GetType().GetField(propertyName + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            var property = (BindableProperty)field.GetValue(null);
            SetValue(property, Xaml.XamlConvert.To(value, property.ReturnType));
        }
    }

    public class Element : BindableObject
    {
        public static readonly BindableProperty ClassIdProperty = BindableProperty.Create(nameof(ClassId), typeof(string), typeof(Element));
        Element parent;

        public Element Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                if (!HasOwnBindingContext)
                {
                    OnBindingContextChanged();
                }
            }
        }

        public string ClassId
        {
            get { return (string)GetValue(ClassIdProperty); }
            set { SetValue(ClassIdProperty, value); }
        }

        public string StyleId { get; set; }

        public string AutomationId { get; set; }

        /// <summary>The names that the XAML loader registered under this element (the root of a XAML file or template).</summary>
        internal Dictionary<string, object> NameScope { get; set; }

        public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        /// <summary>Makes this element the parent of a child that a property sets.</summary>
        protected T Adopt<T>(T child) where T : Element
        {
            if (child != null)
            {
                child.Parent = this;
            }
            return child;
        }

        internal override object InheritedBindingContext => parent?.BindingContext;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var child in LogicalChildren.Where(c => c != null && !c.HasOwnBindingContext))
            {
                child.OnBindingContextChanged();
            }
        }

        public T FindByName<T>(string name)
        {
            for (var element = this; element != null; element = element.Parent)
            {
                if (element.NameScope != null)
                {
                    return element.NameScope.TryGetValue(name, out var found) ? (T)found : default(T);
                }
            }
            return default(T);
        }
    }

    /// <summary>A collection that makes its owner the parent of each element added.</summary>
    public class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element owner;

        public ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
        }
    }
}
