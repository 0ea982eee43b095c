// Stand-in for the app's feedback web service (not reachable here): takes the form SendFeedback
// posts (secret, message, appname, ip) on POST /api/feedback, keeps each accepted message as a
// line of FEEDBACK_STORE and answers {"result": true} for the expected secret and a message,
// else {"result": false}. GET /api/feedback lists the kept messages.
var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();
var secret = Environment.GetEnvironmentVariable("FEEDBACK_SECRET") ?? "YOUR_FEEDBACK_SECRET";
var store = Environment.GetEnvironmentVariable("FEEDBACK_STORE") ?? "feedback.txt";
var gate = new object();

app.MapPost("/api/feedback", async (HttpRequest request) =>
{
    var form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
    string message = form["message"].ToString().ReplaceLineEndings(" ");
    bool accepted = form["secret"] == secret && !string.IsNullOrWhiteSpace(message);
    if (accepted)
    {
        lock (gate)
        {
            File.AppendAllText(store, message + "\n");
        }
        Console.WriteLine($"Feedback from {form["appname"]} ({form["ip"]}): {message}");
    }
    return Results.Json(new { result = accepted });
});

app.MapGet("/api/feedback", () => File.Exists(store) ? File.ReadAllLines(store) : []);

app.Run(builder.Configuration["urls"] ?? "http://127.0.0.1:5055");
