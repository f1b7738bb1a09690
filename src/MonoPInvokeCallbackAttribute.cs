/*
 * Marks methods handed to native code as callbacks; the type argument is discarded.
 */
using System;

[AttributeUsage (AttributeTargets.Method)]
public sealed class MonoPInvokeCallbackAttribute : Attribute {

	public MonoPInvokeCallbackAttribute (Type type)
	{
	}
}
