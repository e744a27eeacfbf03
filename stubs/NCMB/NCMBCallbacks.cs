// Stand-in for the NCMB (NIFTY Cloud mobile backend) SDK's callback delegates: what SaveAsync,
// FindAsync and CountAsync call back with. e is null on success.
using System.Collections.Generic;

namespace NCMB
{
	public delegate void NCMBCallback(NCMBException e);
	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException e);
	public delegate void NCMBCountCallback(int count, NCMBException e);
}
