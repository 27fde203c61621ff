/// <summary>
/// The events an operation waits for. Each value is one shared instance, compared by reference;
/// an operation whose event is unset (null) matches none.
/// </summary>
public class GameplayEvent
{
	public static readonly GameplayEvent Click = new GameplayEvent();
	/// <summary>
	/// A plain click is Click, so it also fires AnyClick operations.
	/// </summary>
	public static readonly GameplayEvent SimpleClick = Click;
	public static readonly GameplayEvent FirstClick = new GameplayEvent();
	public static readonly GameplayEvent NotFirstClick = new GameplayEvent();
	public static readonly GameplayEvent AnyClick = new GameplayEvent();
	public static readonly GameplayEvent ClickWithInventoryObject = new GameplayEvent();

	private GameplayEvent()
	{
	}
}

public class LocationEvent
{
	public static readonly LocationEvent EnterLocation = new LocationEvent();
	public static readonly LocationEvent LeaveLocation = new LocationEvent();

	private LocationEvent()
	{
	}
}

public class MinigameEvent
{
	public static readonly MinigameEvent RunMiniGame = new MinigameEvent();
	public static readonly MinigameEvent RunMiniGameFirstTime = new MinigameEvent();
	public static readonly MinigameEvent RunMiniGameNotFirstTime = new MinigameEvent();
	public static readonly MinigameEvent LeaveMinigame = new MinigameEvent();
	public static readonly MinigameEvent WinMinigame = new MinigameEvent();

	private MinigameEvent()
	{
	}
}
