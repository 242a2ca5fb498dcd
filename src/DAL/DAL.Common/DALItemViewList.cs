using System.Collections;

namespace DAL.Common
{
	public class DALItemViewList : ArrayList
	{
	}
}
