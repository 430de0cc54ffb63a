/// <summary>
/// Holds an integer method code with an untyped parameter for one animator operation.
/// </summary>
public class AnimatorOp
{
	public int SetMethod;

	public object SetParam;

	public AnimatorOp(int SetMethod, object SetParam)
	{
		this.SetMethod = SetMethod;
		this.SetParam = SetParam;
	}
}
