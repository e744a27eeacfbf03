// The SDK server stand-in's provisioning: every host the SDK asks for is this server itself.
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	static class Provisioning
	{
		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
			open.MapGet("/provisioning", (HttpContext context) => Results.Json(new Dictionary<string, object> {
				{ "api_host", SdkServerHost.HostAndPort },
				{ "sip_host", SdkServerHost.HostAndPort },
				{ "video_upload_host", SdkServerHost.HostAndPort },
			}));
		}
	}
}
