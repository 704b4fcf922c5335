// Stand-ins for the servers the library talks to, on this machine (default http://127.0.0.1:5081):
// - the gateway's media service: POST /api/media-service/file/upload takes the multipart field
//   "files" (and "categoryId"), stores the file and answers with the stored file's path, which the
//   import reads;
// - the avatar upload: POST /api/upload stores the file the same way and answers with a JSON array
//   of { "url": "/files/<name>" }; GET /files/<name> serves stored files back for display;
// - the search-engine push: POST /urls counts the URLs it is sent (one a line) and answers
//   { "success": <count> }.
using Microsoft.AspNetCore.StaticFiles;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddCors();
var app = builder.Build();
app.UseCors(cors => cors.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod());

var storage = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "oblalix-stand-in-uploads")).FullName;

async Task<string> StoreAsync(HttpRequest request)
{
    var form = await request.ReadFormAsync();
    var file = form.Files.GetFile("files") ?? throw new BadHttpRequestException("no field 'files'");
    var category = form["categoryId"].ToString();
    var name = (string.IsNullOrWhiteSpace(category) ? "" : category + "-") + Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);
    var path = Path.Combine(storage, name);
    await using var stream = File.Create(path);
    await file.CopyToAsync(stream);
    return path;
}

app.MapPost("/api/media-service/file/upload", async (HttpRequest request) => Results.Text(await StoreAsync(request)));
app.MapPost("/api/upload", async (HttpRequest request) => Results.Json(new[] { new { url = "/files/" + Path.GetFileName(await StoreAsync(request)) } }));
app.MapGet("/files/{name}", (string name) =>
{
    var path = Path.Combine(storage, Path.GetFileName(name));
    new FileExtensionContentTypeProvider().TryGetContentType(path, out var contentType);
    return File.Exists(path) ? Results.File(path, contentType ?? "application/octet-stream") : Results.NotFound();
});
app.MapPost("/urls", async (HttpRequest request) =>
{
    var body = await new StreamReader(request.Body).ReadToEndAsync();
    return Results.Json(new { success = body.Split('\n').Count(line => !string.IsNullOrWhiteSpace(line)) });
});

app.Run();
