namespace Syrorex.Common
{
	/// <summary>
	/// An object that carries one data record.
	/// </summary>
	public interface IObjectData<T>
	{
		void SetData(T data);
		T GetData();
	}
}
