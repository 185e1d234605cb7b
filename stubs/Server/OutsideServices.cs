// Replacement of the outside services the app calls: the daily weather forecast, the sign-in
// token and profile services (Google and Facebook shapes), offline map files, photos and coupon
// QR images.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace CityGuide.Server
{
    /// <summary>
    /// Answers the outside requests the app makes, with computed data in place of live services.
    /// Map registers every route. The token, profile, photo and QR handlers lock store.Sync while
    /// they read or change the Store. Weather, photo and QR answers come from FNV-style hashes of
    /// dates and names rather than from a live source, so repeated calls give the same bytes, and
    /// Png encodes the images. Sign-in hands out random tokens kept by the Store, and the two
    /// profile routes later look them up by provider.
    /// </summary>
    public static class OutsideServices
    {
        private static readonly string[] MapFiles = { "attiki_offline_en.map", "attiki_offline_gr.map" };
        /// <summary>
        /// Map files are served as this many zero bytes, not map data, and only under the two names
        /// above.
        /// </summary>
        private const int MapFileLength = 16384;

        public static void Map(WebApplication app, Store store)
        {
            app.MapGet("/data/2.5/forecast/daily", (HttpRequest r) => Forecast(store, r));

            // A provider's token endpoint exchanges a code or credentials for a token. This stub
            // issues a token for whatever provider and email are posted, with no password or code.
            app.MapPost("/oauth/token", async (HttpRequest r) =>
            {
                var fields = await ReadFields(r);
                lock (store.Sync)
                {
                    return Token(store, fields);
                }
            });
            // The providers' sign-in pages: the sign-in form posts here and gets the provider's token.
            app.MapPost("/o/oauth2/auth", async (HttpRequest r) => SignIn(store, await ReadFields(r), "google"));
            app.MapPost("/dialog/oauth/", async (HttpRequest r) => SignIn(store, await ReadFields(r), "facebook"));
            app.MapGet("/oauth2/v1/userinfo", (HttpRequest r) =>
            {
                lock (store.Sync)
                {
                    return GoogleProfile(store, r);
                }
            });
            app.MapGet("/me", (HttpRequest r) =>
            {
                lock (store.Sync)
                {
                    return FacebookProfile(store, r);
                }
            });

            app.MapGet("/userfiles/maps/{name}", (string name) =>
                MapFiles.Contains(name) ? Results.Bytes(new byte[MapFileLength], "application/octet-stream") : NotFound("No such map file."));

            app.MapGet("/photos/{name}", (string name, HttpRequest r) =>
            {
                lock (store.Sync)
                {
                    var stem = name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : null;
                    if (stem == null || !store.PhotoExists(stem))
                    {
                        return NotFound("No such photo.");
                    }
                }
                // ?w=400&scale=both asks for that width; the height keeps a 4:3 frame.
                int width;
                if (!int.TryParse(r.Query["w"], NumberStyles.None, CultureInfo.InvariantCulture, out width) || width < 1)
                {
                    width = 64;
                }
                width = Math.Min(width, 800);
                return Results.Bytes(Png.Photo(name, width, Math.Max(1, width * 3 / 4)), "image/png");
            });
            app.MapGet("/qr/{name}", (string name) => QrCode(store, name));
            app.MapGet("/barcodes/{name}", (string name) => QrCode(store, name));

        }

        private static IResult NotFound(string message)
        {
            return ServerApp.Json(new { error = message }, 404);
        }

        #region Weather

        // Four (cnt) days from today, computed from the month's normals and a variation fixed by
        // the date, so the same day always gets the same forecast.
        private static IResult Forecast(Store store, HttpRequest r)
        {
            // Any non-empty key is accepted here. The public weather service checks the key
            // against an account and rejects unknown keys.
            if (string.IsNullOrEmpty(r.Query["APPID"]) && string.IsNullOrEmpty(r.Query["appid"]))
            {
                return ServerApp.Json(new { cod = 401, message = "Invalid API key." }, 401);
            }
            string city = r.Query["q"];
            // Only Athens is known in this stub, and every other city gets this 404. The public
            // service answers for many cities.
            if (string.IsNullOrEmpty(city) || !city.Split(',')[0].Trim().Equals("Athens", StringComparison.OrdinalIgnoreCase))
            {
                return ServerApp.Json(new { cod = "404", message = "city not found" }, 404);
            }
            int count;
            if (!int.TryParse(r.Query["cnt"], NumberStyles.None, CultureInfo.InvariantCulture, out count) || count < 1)
            {
                count = 7;
            }
            count = Math.Min(count, 16);
            string units = r.Query["units"];
            string lang = r.Query["lang"];
            var conditions = store.Weather.Conditions;
            var today = DateTime.UtcNow.Date;
            var days = new List<object>();
            for (var i = 0; i < count; i++)
            {
                var day = today.AddDays(i);
                var seed = Seed(day.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                var normal = store.Weather.Normals[day.Month - 1];
                var min = normal[0] + Fraction(seed, 0) * 4 - 2;
                var max = Math.Max(normal[1] + Fraction(seed, 1) * 4 - 2, min + 3);
                var condition = conditions[(int)(seed % (uint)conditions.Count)];
                var speed = 1 + Fraction(seed, 2) * 7;
                days.Add(new
                {
                    dt = (int)(day.AddHours(10) - DateTime.UnixEpoch).TotalSeconds,
                    temp = new
                    {
                        day = Temperature(max - 1, units),
                        min = Temperature(min, units),
                        max = Temperature(max, units),
                        night = Temperature(min + 1, units),
                        eve = Temperature((min + max) / 2, units),
                        morn = Temperature(min + 0.5f, units)
                    },
                    pressure = (float)Math.Round(1005 + Fraction(seed, 3) * 20, 2),
                    humidity = 40 + (int)(Fraction(seed, 4) * 40),
                    weather = new[]
                    {
                        new { id = condition.Id, main = condition.Main, description = condition.Description.In(lang == "el" ? "el" : "en"), icon = condition.Icon }
                    },
                    speed = (float)Math.Round(units == "imperial" ? speed * 2.237f : speed, 2),
                    deg = (int)(Fraction(seed, 5) * 360),
                    clouds = condition.Clouds,
                    rain = condition.Id / 100 == 5 ? (float)Math.Round(0.5 + Fraction(seed, 6) * 4, 2) : 0f,
                    snow = condition.Id / 100 == 6 ? 1f : 0f
                });
            }
            return ServerApp.Json(new
            {
                city = new { id = 264371, name = "Athens", coord = new { lon = 23.7162, lat = 37.9795 }, country = "GR" },
                cod = "200",
                message = 0.0f,
                cnt = count,
                list = days
            });
        }

        internal static uint Seed(string text)
        {
            var hash = 2166136261u;
            foreach (var c in text)
            {
                hash = (hash ^ c) * 16777619u;
            }
            return hash;
        }

        private static float Fraction(uint seed, int part)
        {
            var mixed = Seed(seed.ToString(CultureInfo.InvariantCulture) + "/" + part);
            return (mixed % 1000) / 1000f;
        }

        private static float Temperature(float celsius, string units)
        {
            var value = units == "metric" ? celsius : units == "imperial" ? celsius * 9 / 5 + 32 : celsius + 273.15f;
            return (float)Math.Round(value, 2);
        }

        #endregion

        #region Sign-in

        private static async Task<Dictionary<string, string>> ReadFields(HttpRequest r)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (r.HasFormContentType)
            {
                var form = await r.ReadFormAsync();
                foreach (var pair in form)
                {
                    fields[pair.Key] = pair.Value.ToString();
                }
                return fields;
            }
            using (var reader = new StreamReader(r.Body, Encoding.UTF8))
            {
                try
                {
                    var body = JsonNode.Parse(await reader.ReadToEndAsync()) as JsonObject;
                    foreach (var pair in body ?? new JsonObject())
                    {
                        if (pair.Value is JsonValue && pair.Value.GetValueKind() == JsonValueKind.String)
                        {
                            fields[pair.Key] = pair.Value.GetValue<string>();
                        }
                    }
                }
                catch (JsonException)
                {
                }
            }
            return fields;
        }

        private static IResult SignIn(Store store, Dictionary<string, string> fields, string provider)
        {
            fields["provider"] = provider;
            lock (store.Sync)
            {
                return Token(store, fields);
            }
        }

        private static IResult Token(Store store, Dictionary<string, string> fields)
        {
            string provider, email, first, last;
            fields.TryGetValue("provider", out provider);
            fields.TryGetValue("email", out email);
            fields.TryGetValue("first_name", out first);
            fields.TryGetValue("last_name", out last);
            provider = (provider ?? "").Trim().ToLowerInvariant();
            MailAddress address;
            if (provider != "google" && provider != "facebook")
            {
                return ServerApp.Json(new { error = "invalid_request", error_description = "provider must be google or facebook" }, 400);
            }
            if (string.IsNullOrWhiteSpace(email) || !MailAddress.TryCreate(email.Trim(), out address) || address.Address != email.Trim())
            {
                return ServerApp.Json(new { error = "invalid_request", error_description = "a valid email is required" }, 400);
            }
            return ServerApp.Json(new { access_token = store.IssueToken(provider, email, first, last) });
        }

        private static IResult GoogleProfile(Store store, HttpRequest r)
        {
            var identity = store.Identity("google", r.Query["access_token"]);
            if (identity == null)
            {
                return ServerApp.Json(new { error = new { code = 401, message = "Invalid Credentials", status = "UNAUTHENTICATED" } }, 401);
            }
            // verified_email is always true here, whatever address was given at sign-in. Google
            // reports the account's actual verification state.
            return ServerApp.Json(new
            {
                id = identity.Id,
                email = identity.Email,
                verified_email = true,
                name = (identity.FirstName + " " + identity.LastName).Trim(),
                given_name = identity.FirstName,
                family_name = identity.LastName
            });
        }

        // Answers only the fields asked for in "fields" (id always), as a profile service does.
        private static IResult FacebookProfile(Store store, HttpRequest r)
        {
            var identity = store.Identity("facebook", r.Query["access_token"]);
            if (identity == null)
            {
                return ServerApp.Json(new { error = new { message = "Invalid OAuth access token.", type = "OAuthException", code = 190 } }, 401);
            }
            var all = new Dictionary<string, object>
            {
                { "id", identity.Id },
                { "email", identity.Email },
                { "first_name", identity.FirstName },
                { "last_name", identity.LastName },
                { "name", (identity.FirstName + " " + identity.LastName).Trim() }
            };
            string fields = r.Query["fields"];
            var asked = string.IsNullOrEmpty(fields) ? new[] { "id", "name" } : fields.Split(',').Select(f => f.Trim()).ToArray();
            var profile = all.Where(p => p.Key == "id" || asked.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value);
            return ServerApp.Json(profile);
        }

        #endregion

        private static IResult QrCode(Store store, string name)
        {
            var barcode = name.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : name;
            lock (store.Sync)
            {
                if (!store.Claims.Any(c => c.Barcode == barcode))
                {
                    return NotFound("No such coupon.");
                }
            }
            return Results.Bytes(Png.Code(barcode), "image/png");
        }
    }

    // Small valid PNG images made on request (RGB, 8 bits, no interlace).
    public static class Png
    {
        private static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
        {
            var c = (uint)n;
            for (var k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            }
            return c;
        }).ToArray();

        // A soft two-colour gradient whose colours come from the photo's name.
        public static byte[] Photo(string name, int width, int height)
        {
            var hash = OutsideServices.Seed(name);
            byte r = (byte)(80 + (hash & 0x7F)), g = (byte)(80 + ((hash >> 8) & 0x7F)), b = (byte)(80 + ((hash >> 16) & 0x7F));
            return Encode(width, height, (x, y) =>
            {
                var t = (x + y) / (float)(width + height);
                return new[] { (byte)(r * (1 - t) + 240 * t), (byte)(g * (1 - t) + 240 * t), (byte)(b * (1 - t) + 240 * t) };
            });
        }

        // A 21x21 black-and-white module pattern from the barcode's digits, 8 pixels a module,
        // with a quiet border.
        public static byte[] Code(string barcode)
        {
            // The image only looks like a QR code: it has finder squares in three corners and
            // hash-chosen modules elsewhere. It encodes no data and no error correction, so a
            // scanner cannot read the barcode back from it.
            const int modules = 21, scale = 8, border = 2;
            var size = (modules + 2 * border) * scale;
            var bits = OutsideServices.Seed(barcode);
            return Encode(size, size, (x, y) =>
            {
                int mx = x / scale - border, my = y / scale - border;
                var dark = false;
                if (mx >= 0 && my >= 0 && mx < modules && my < modules)
                {
                    var finder = (mx < 7 && my < 7) || (mx >= modules - 7 && my < 7) || (mx < 7 && my >= modules - 7);
                    if (finder)
                    {
                        var fx = mx >= modules - 7 ? mx - (modules - 7) : mx;
                        var fy = my >= modules - 7 ? my - (modules - 7) : my;
                        dark = fx == 0 || fy == 0 || fx == 6 || fy == 6 || (fx >= 2 && fx <= 4 && fy >= 2 && fy <= 4);
                    }
                    else
                    {
                        var h = (bits ^ (uint)(mx * 73856093) ^ (uint)(my * 19349663)) * 16777619u;
                        dark = ((h >> 13) & 1) == 1;
                    }
                }
                var v = dark ? (byte)0 : (byte)255;
                return new[] { v, v, v };
            });
        }

        private static byte[] Encode(int width, int height, Func<int, int, byte[]> pixel)
        {
            var raw = new MemoryStream();
            for (var y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                for (var x = 0; x < width; x++)
                {
                    raw.Write(pixel(x, y), 0, 3);
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true))
            {
                raw.Position = 0;
                raw.CopyTo(z);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            WriteInt(length, 0, data.Length);
            png.Write(length, 0, 4);
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(body, 0, body.Length);
            var crc = 0xFFFFFFFFu;
            foreach (var b in body)
            {
                crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            var crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)(crc ^ 0xFFFFFFFFu));
            png.Write(crcBytes, 0, 4);
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
