/*
 * Reports network availability from the cross-platform connectivity plugin's current state.
 */
namespace ObriMex.Services
{
	using Plugin.Connectivity;

	public class Connectivity : IConnectivity
	{
		public Connectivity()
		{
		}

		public bool IsConnected()
		{
			return CrossConnectivity.Current.IsConnected;
		}
	}

}
