// Stands in for the Google Play Games BasicApi types that src/GooglePlayGames names but does not hold: bare declarations.
namespace GooglePlayGames.BasicApi {
	public enum ResponseStatus { Success }

	public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class TurnBasedMatch { }

	public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Events {
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby {
	public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame {
	public struct SavedGameMetadataUpdate { }
}
