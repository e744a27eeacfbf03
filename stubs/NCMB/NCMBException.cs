// Stand-in for NCMB.NCMBException: the error an NCMB call reports to its callback.
using System;

namespace NCMB
{
	public class NCMBException : Exception
	{
		public NCMBException(string message) : base(message)
		{
		}
	}
}
