// Stand-in for the game's web server, which this project cannot have.
// The game reaches it as an HTTP proxy (http_proxy), so only the path of each request counts.
// Start: dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080 --Reports /tmp/reports.txt

var builder = WebApplication.CreateBuilder(new WebApplicationOptions
{
    Args = args,
    ContentRootPath = AppContext.BaseDirectory
});
builder.Logging.SetMinimumLevel(LogLevel.Warning);
// A report carries its stack trace in the address.
builder.WebHost.ConfigureKestrel(options => options.Limits.MaxRequestLineSize = 64 * 1024);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}

var app = builder.Build();

string newsDir = Path.Combine(app.Environment.ContentRootPath, "news");
string reportsPath = Path.GetFullPath(app.Configuration["Reports"] ?? "reports.txt");
object reportsLock = new object();

// GET /life/GetNews.php?language=en: the news text for that language, or an empty body.
app.MapGet("/life/GetNews.php", (HttpRequest request) =>
{
    string language = request.Query["language"].ToString().ToLowerInvariant();
    string file = Path.Combine(newsDir, language + ".txt");
    string text = "";
    if (language.Length > 0 && language.All(char.IsLetter) && File.Exists(file))
    {
        text = File.ReadAllText(file).TrimEnd();
    }
    return Results.Text(text, "text/plain; charset=utf-8");
});

// GET /life/SendReport.php?text=...&trace=...&platform=...&type=...&version=...: one line per report.
app.MapGet("/life/SendReport.php", (HttpRequest request) =>
{
    string[] names = { "text", "trace", "platform", "type", "version" };
    string line = string.Join(" | ", names.Select(name => OneLine(request.Query[name].ToString())));
    lock (reportsLock)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(reportsPath));
        File.AppendAllText(reportsPath, line + "\n");
        Console.WriteLine(line);
    }
    return Results.Text("ok", "text/plain; charset=utf-8");
});

app.Lifetime.ApplicationStarted.Register(() =>
{
    Console.WriteLine("Game server stand-in on " + string.Join(", ", app.Urls) + ", reports to " + reportsPath);
});

app.Run();

static string OneLine(string value)
{
    return value.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
}
