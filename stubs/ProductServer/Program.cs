// Stand-in for the shop's product server, which can't be had here. It answers the one request
// the program makes, GET /api/master/menujuals/desktop, with the products of products.json in
// the content root (the project folder under dotnet run), read again on each request and
// wrapped as {"data": {"menu": [ ... ]}}; other paths answer 404.
// Listens on http://localhost:5000 unless --urls says otherwise.
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
string dataFile = Path.Combine(app.Environment.ContentRootPath, "products.json");

app.MapGet("/api/master/menujuals/desktop", () =>
    Results.Json(new { data = new { menu = JsonNode.Parse(File.ReadAllText(dataFile)) } }));

app.Run();
