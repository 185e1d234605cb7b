// Replacement of the app's web service and of the outside services it calls (weather, sign-in
// profiles, offline map files, photos): an ASP.NET Core program that binds 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace CityGuide.Server
{
    public static class ServerApp
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        // Exact property names as written (the app matches PascalCase and lower-case names).
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static int Main(string[] args)
        {
            WebApplication app;
            try
            {
                app = Build(args);
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 2;
            }
            app.Start();
            Console.WriteLine("Server listening on " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
            return 0;
        }

        // Arguments: --urls http://127.0.0.1:PORT (port 0 picks a free one; read app.Urls after
        // start) and --data DIR (default: the Data folder next to the program).
        public static WebApplication Build(string[] args)
        {
            var rest = new List<string>();
            string dataDir = null;
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    dataDir = args[++i];
                }
                else
                {
                    rest.Add(args[i]);
                }
            }
            dataDir = Path.GetFullPath(dataDir ?? Path.Combine(AppContext.BaseDirectory, "Data"));
            if (!File.Exists(Path.Combine(dataDir, "content.json")))
            {
                throw new ArgumentException("No data files (content.json) in " + dataDir);
            }

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = rest.ToArray(),
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);

            var urls = (builder.Configuration["urls"] ?? DefaultUrl).Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            foreach (var url in urls)
            {
                Uri uri;
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.Host != "127.0.0.1" || uri.Scheme != "http")
                {
                    throw new ArgumentException("Only http://127.0.0.1:PORT addresses may be bound, not " + url);
                }
            }
            builder.WebHost.UseUrls(urls);

            var store = Store.Load(dataDir);
            builder.Services.AddSingleton(store);

            var app = builder.Build();
            MobileService.Map(app, store);
            OutsideServices.Map(app, store);
            return app;
        }

        public static IResult Json(object value, int status = 200)
        {
            return Results.Json(value, JsonOptions, "application/json; charset=utf-8", status);
        }

        // Base of the absolute URLs the server hands out (photos, QR codes): the address the
        // request came to.
        public static string BaseUrl(HttpRequest request)
        {
            return request.Scheme + "://" + request.Host.Value;
        }
    }
}
