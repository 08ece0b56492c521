namespace net.obteren.env
{
	/// <summary>
	/// An object whose Invoke is run as a delegate of type T (a thread's start).
	/// </summary>
	public interface DelegateInterface<T>
	{
		void Invoke();
	}
}
