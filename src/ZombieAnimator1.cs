/// <summary>
/// The hounds' animator: the same attack, run and walk states as a zombie's.
/// </summary>
public class ZombieAnimator1 : ZombieAnimator
{
}
