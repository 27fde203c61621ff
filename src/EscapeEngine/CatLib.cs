using System;

/// <summary>
/// http://answers.unity3d.com/questions/530178/how-to-get-a-component-from-an-object-and-add-it-t.html
/// Common extentions.
/// </summary>
public static class CommonExtentions
{
	/// <summary>
	/// You can't get interface component easily.So you need to use extend-method
	/// Use as GetInterfaceComponent<ISome>
	/// </summary>
	/// <returns>The interface component.</returns>
	/// <param name="c">C.</param>
	/// <typeparam name="I">The 1st type parameter.</typeparam>
    public static I GetInterfaceComponent<I>(this UnityEngine.Component c) where I : class
    {
        // The "as" cast gives null when no component implements I.
        return c.GetComponent(typeof(I)) as I;
    }

	/// <summary>
	/// You can't get interface components easily.So you need to use extend-method
	/// Use as GetInterfaceComponent<ISome>
	/// </summary>
	/// <returns>The interface components.</returns>
	/// <param name="c">C.</param>
	/// <typeparam name="I">The 1st type parameter.</typeparam>
    public static I[] GetInterfaceComponents<I>(this UnityEngine.Component c) where I : class
    {
        return ConvertToArray<I>(c.GetComponents(typeof(I)));
    }

	/// <summary>
	/// You can't get interface components easily.So you need to use extend-method
	/// Use as GetInterfaceComponent<ISome>
	/// </summary>
	/// <returns>The interface components in children.</returns>
	/// <param name="c">C.</param>
	/// <typeparam name="I">The 1st type parameter.</typeparam>
    public static I[] GetInterfaceComponentsInChildren<I>(this UnityEngine.Component c) where I : class
    {
        // Inactive children are left out.
        return c.GetInterfaceComponentsInChildren<I>(false);
    }

	/// <summary>
	/// You can't get interface components easily.So you need to use extend-method
	/// Use as GetInterfaceComponent<ISome>
	/// </summary>
	/// <returns>The interface components in children.</returns>
	/// <param name="c">C.</param>
	/// <param name="includeInactive">If set to <c>true</c> include inactive.</param>
	/// <typeparam name="I">The 1st type parameter.</typeparam>
    public static I[] GetInterfaceComponentsInChildren<I>(this UnityEngine.Component c, bool includeInactive) where I : class
    {
        // Unity's search also covers the component's own GameObject.
        return ConvertToArray<I>(c.GetComponentsInChildren(typeof(I), includeInactive));
    }

    private static T[] ConvertToArray<T>(System.Collections.IList list)
    {
        // An empty list gives an empty array. Each element must be assignable to T, or the copy
        // throws.
        T[] result = new T[list.Count];
        list.CopyTo(result, 0);
        return result;
    }
}

namespace EscapeEngine
{
    /// <summary>
    /// Common enums.For all to use
    /// </summary>
    public class CommonEnums
    {
        public CommonEnums()
        {
        }
    }
}
