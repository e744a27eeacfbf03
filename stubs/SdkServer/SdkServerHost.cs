// Stand-in for the SDK's community server: answers the paths that the SDK's services call, on
// 127.0.0.1 over https with a self-signed certificate made at start, keeping the data in memory.
// Each resource keeps its data and routes in its own file and is mapped below. Every request
// must send the SDK's Accept header; the routes mapped on the session group also need a live
// X-Cyvanix-Session-Token. A POST with a form field "_method" is handled as that method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace SdkServer
{
	public static class SdkServerHost
	{
		public const string AcceptMediaType = "application/vnd.cyvanix-v1+json";
		public const string SessionHeader = "X-Cyvanix-Session-Token";
		const int PerPage = 20;

		static WebApplication sApp;

		// "127.0.0.1:port" while the server runs
		public static string HostAndPort { get; private set; }

		// Starts the server (once; a second call returns the running one) and returns the
		// "127.0.0.1:port" it listens on. Port 0 takes a free port.
		public static string Start(int port = 0)
		{
			if (sApp != null) return HostAndPort;
			WebApplicationBuilder builder = WebApplication.CreateBuilder();
			builder.Logging.ClearProviders();
			X509Certificate2 certificate = MakeCertificate();
			builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, listen => listen.UseHttps(certificate)));
			WebApplication app = builder.Build();
			app.Use(async (context, next) => {
				if (HttpMethods.IsPost(context.Request.Method) && context.Request.HasFormContentType) {
					IFormCollection form = await context.Request.ReadFormAsync();
					string method = form["_method"];
					if (!string.IsNullOrEmpty(method)) context.Request.Method = method.ToUpperInvariant();
				}
				await next(context);
			});
			app.UseRouting();

			RouteGroupBuilder open = app.MapGroup("");
			open.AddEndpointFilter((context, next) =>
				context.HttpContext.Request.Headers.Accept.ToString() == AcceptMediaType ? next(context) : ValueTask.FromResult<object>(Results.StatusCode(406)));
			RouteGroupBuilder session = open.MapGroup("");
			session.AddEndpointFilter((context, next) => {
				UserRecord user = Users.BySession(context.HttpContext.Request.Headers[SessionHeader].ToString());
				if (user == null) return ValueTask.FromResult<object>(Results.StatusCode(401));
				context.HttpContext.Items["user"] = user;
				return next(context);
			});

			Provisioning.Map(open, session);
			Users.Map(open, session);
			Utility.Map(open, session);
			Videos.Map(open, session);
			Groups.Map(open, session);
			Stickers.Map(open, session);
			Apps.Map(open, session);
			Ads.Map(open, session);
			Notifications.Map(open, session);
			PlayStats.Map(open, session);
			DirectMessages.Map(open, session);

			app.StartAsync().GetAwaiter().GetResult();
			string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
			HostAndPort = "127.0.0.1:" + new Uri(address).Port;
			sApp = app;
			return HostAndPort;
		}

		public static void Stop()
		{
			if (sApp == null) return;
			sApp.StopAsync().GetAwaiter().GetResult();
			sApp.DisposeAsync().AsTask().GetAwaiter().GetResult();
			sApp = null;
			HostAndPort = null;
		}

		// the logged-in user of a request on the session group
		public static UserRecord CurrentUser(HttpContext context)
		{
			return (UserRecord)context.Items["user"];
		}

		public static string Form(HttpContext context, string name)
		{
			return context.Request.HasFormContentType ? context.Request.Form[name].ToString() : string.Empty;
		}

		// {"<key>": [one page of items], "meta": {"current_page", "next_page" (null on the last), "total_count"}}
		// for ?page and ?per_page (PerPage when not given)
		public static IResult Page(HttpContext context, string key, IEnumerable<object> items)
		{
			List<object> all = items.ToList();
			int page, perPage;
			if (!int.TryParse(context.Request.Query["page"], out page) || page < 1) page = 1;
			if (!int.TryParse(context.Request.Query["per_page"], out perPage) || perPage < 1) perPage = PerPage;
			bool more = all.Count > page * perPage;
			return Results.Json(new Dictionary<string, object> {
				{ key, all.Skip((page - 1) * perPage).Take(perPage).ToList() },
				{ "meta", new Dictionary<string, object> { { "current_page", page }, { "next_page", more ? page + 1 : (int?)null }, { "total_count", all.Count } } },
			});
		}

		static X509Certificate2 MakeCertificate()
		{
			using (RSA rsa = RSA.Create(2048)) {
				CertificateRequest request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
				names.AddIpAddress(IPAddress.Loopback);
				names.AddDnsName("localhost");
				request.CertificateExtensions.Add(names.Build());
				request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
				using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(7))) {
					return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
				}
			}
		}
	}
}
