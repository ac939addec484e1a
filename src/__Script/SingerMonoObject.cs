/*
 * Lazily creates a singleton component: the first inst access makes a GameObject named after T and
 * adds T to it.
 */
using UnityEngine;


#region SingerMonoObject 单例模式对象的创建（继承MonoBehaviour）
/// <summary>
/// 单例模式对象的创建（继承MonoBehaviour）
/// </summary>
public class SingerMonoObject<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _inst;

	public static T inst
	{
		get
		{
			if(_inst == null)
			{
				GameObject go = new GameObject(typeof(T).ToString());
				_inst = go.AddComponent<T>();
			}
			return _inst;
		}
	}
}
#endregion
