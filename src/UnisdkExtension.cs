/*
 * Dispatches SDK hooks to a per-channel class found by name. Each method appends Mgr to
 * App_channel, looks the type up, creates a fresh instance and invokes the parameterless public
 * method of the given name if the class has one. A missing type, instance or method is skipped, so
 * a channel without a class or hook does nothing. A channel of yykj resolves to yykjMgr, and
 * uc_platform resolves to uc_platformMgr.
 */
using NtUniSdk.Unity3d;
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

public static class UnisdkExtension
{
	public static List<string> GetExLoginParam(this UnisdkMgr uniMgr)
	{
		var className = uniMgr.App_channel + "Mgr";
		UnisdkMgr.GetInstance().Log("GetExLoginParam name : " + className);
		var ls = new List<string>();
		// Type.GetType given a name without an assembly searches only the calling assembly and
		// mscorlib. Because each call creates a new instance, no state is kept between hooks.
		var type = Type.GetType(className);
		if(type != null)
		{
			var val = type.Assembly.CreateInstance(className);
			if(val != null)
			{
				if(val.GetType().GetMethod("GetExtensionParam") != null)
				{
					UnisdkMgr.GetInstance().Log("GetExLoginParam memberInfo != null" + className);
					var obj = val.GetType().InvokeMember("GetExtensionParam", BindingFlags.InvokeMethod, null, val, null);
					if(obj != null)
					{
						UnisdkMgr.GetInstance().Log("GetExLoginParam str != null : " + className);
						// The result is cast directly, so the hook must return a List<string>.
						// Every failure path returns the empty list instead.
						ls = (List<string>)obj;
					}
					else
					{
						UnisdkMgr.GetInstance().Log("GetExLoginParam str is null : " + className);
					}
				}
				else
				{
					UnisdkMgr.GetInstance().Log("GetExLoginParam memberInfo is null : " + className);
				}
			}
			else
			{
				UnisdkMgr.GetInstance().Log("GetExLoginParam Assembly.CreateInstance is null : " + className);
			}
		}
		else
		{
			UnisdkMgr.GetInstance().Log("GetExLoginParam GetType is null : " + className);
		}
		return ls;
	}
	public static void BeforeCheckOrderEx(this UnisdkMgr uniMgr)
	{
		var className = uniMgr.App_channel + "Mgr";
		var type = Type.GetType(className);
		if(type != null)
		{
			var val = type.Assembly.CreateInstance(className);
			if(val != null && val.GetType().GetMethod("BeforeCheckOrder") != null)
			{
				val.GetType().InvokeMember("BeforeCheckOrder", BindingFlags.InvokeMethod, null, val, null);
			}
		}
	}
	public static void OnEnterServerEx(this UnisdkMgr uniMgr)
	{
		var className = uniMgr.App_channel + "Mgr";
		var type = Type.GetType(className);
		if(type != null)
		{
			var val = type.Assembly.CreateInstance(className);
			if(val != null && val.GetType().GetMethod("OnEnterServer") != null)
			{
				val.GetType().InvokeMember("OnEnterServer", BindingFlags.InvokeMethod, null, val, null);
			}
		}
	}
	public static void OnQuitEx(this UnisdkMgr uniMgr)
	{
		var className = uniMgr.App_channel + "Mgr";
		var type = Type.GetType(className);
		if(type != null)
		{
			var val = type.Assembly.CreateInstance(className);
			if(val != null && val.GetType().GetMethod("OnQuit") != null)
			{
				val.GetType().InvokeMember("OnQuit", BindingFlags.InvokeMethod, null, val, null);
			}
		}
	}
}
