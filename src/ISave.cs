/// <summary>
/// Stores and restores one kind of saved data.
/// </summary>
public interface ISave<T>
{
	void Save (T data);
	T Load ();
}
