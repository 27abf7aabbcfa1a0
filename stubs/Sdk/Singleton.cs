// Stands in for the publisher SDK's global singletons (only the player id is read).
public class Singleton<T> where T : new()
{
	public static readonly T Instance = new T();
}

public class Globals
{
	public GameDataManager MGameDataManager = new GameDataManager();
}

public class GameDataManager
{
	public ActorData MActorData = new ActorData();
}

public class ActorData
{
	public string PlayerID = "0";
}
