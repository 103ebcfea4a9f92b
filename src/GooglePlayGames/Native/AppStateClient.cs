/*
 * Loads or updates the saved data in a numbered slot, reporting through a listener.
 */
namespace GooglePlayGames.Native
{
	internal interface AppStateClient
	{
		void LoadState(int slot, global::GooglePlayGames.BasicApi.OnStateLoadedListener listener);

		void UpdateState(int slot, byte[] data, global::GooglePlayGames.BasicApi.OnStateLoadedListener listener);
	}
}
