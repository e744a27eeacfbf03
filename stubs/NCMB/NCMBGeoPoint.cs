// Stand-in for NCMB.NCMBGeoPoint: a latitude/longitude pair stored in a field and used by
// WhereNearGeoPoint.
using System;

namespace NCMB
{
	public struct NCMBGeoPoint
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }

		// great-circle angle between two points, in radians
		internal double RadiansTo(NCMBGeoPoint other)
		{
			double la1 = Latitude * Math.PI / 180, la2 = other.Latitude * Math.PI / 180;
			double dLa = la2 - la1, dLo = (other.Longitude - Longitude) * Math.PI / 180;
			double h = Math.Sin(dLa / 2) * Math.Sin(dLa / 2) + Math.Cos(la1) * Math.Cos(la2) * Math.Sin(dLo / 2) * Math.Sin(dLo / 2);
			return 2 * Math.Asin(Math.Min(1, Math.Sqrt(h)));
		}
	}
}
