/*
 * Sets every public instance reference-type field of obj to null, walking up its type hierarchy.
 * Value-type and static fields are left unchanged.
 */
using System;
using System.Reflection;

public class MRelease
{
	// 通过反射置所有引用为空
	public static void ClearAllObjectPoint( Object obj )
	{
		for( Type t = obj.GetType(); t != null; t = t.BaseType )
		{
			FieldInfo[] fs = t.GetFields();
			foreach( FieldInfo f in fs )
			{
				if( !f.IsStatic )
				{
					if( !f.FieldType.IsValueType )
					{
						f.SetValue( obj, null );
					}
				}
			}
		}
	}
}
