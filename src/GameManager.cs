/// <summary>
/// Holds what outlives a scene change: the level chosen in LevelSelection for the Gameplay scene.
/// </summary>
public class GameManager
{
	public static GameManager Instance = new GameManager();

	public int selected_Level;
}
