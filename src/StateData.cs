/// <summary>
/// One step of a civilian's routine: which movement state to play and for how many seconds.
/// </summary>
[System.Serializable]
public class StateData
{
	public enum CustomState { Walk, Run, Idle }

	public CustomState stateName;
	public float time;
}
