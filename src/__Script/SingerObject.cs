/*
 * Lazily creates one T with new T() on the first inst access and returns that same instance after
 * that.
 */
using UnityEngine;

#region SingerObject 单例模式对象的创建（不继承与MonoBehaviour）
/// <summary>
/// 单例模式对象的创建（不继承与MonoBehaviour）
/// </summary>
public class SingerObject<T> where T : new()
{
	private static T _inst;
	public static T inst
	{
		get
		{
			if(_inst == null)
			{
				_inst = new T();
			}
			return _inst;
		}
	}
}
#endregion
