// The SDK server stand-in's playstats routes (to be filled).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace SdkServer
{
	static class PlayStats
	{
		public static void Map(RouteGroupBuilder open, RouteGroupBuilder session)
		{
		}
	}
}
