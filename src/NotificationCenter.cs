/*
 * Routes named notifications between components. DefaultCenter lazily makes one shared instance,
 * and AddObserver files a component under a name. PostNotification then wraps the sender and name
 * in a Notification and sends it to each component filed under that name, as a message of that
 * same name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared center: PostNotification hands a Notification to every component observing its name,
/// through SendMessage.
/// </summary>
[Serializable]
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter()
	{
		if (defaultCenter == null)
		{
			defaultCenter = new NotificationCenter();
		}
		return defaultCenter;
	}

	public virtual void AddObserver(Component observer, string name)
	{
		if (!observers.ContainsKey(name))
		{
			observers[name] = new List<Component>();
		}
		// Duplicates are not checked, so a component added twice under one name receives each post
		// twice.
		observers[name].Add(observer);
	}

	public virtual void PostNotification(Component sender, string name)
	{
		if (observers.ContainsKey(name))
		{
			foreach (Component observer in observers[name])
			{
				observer.SendMessage(name, new Notification(sender, name));
			}
		}
	}
}

[Serializable]
public class Notification
{
	public Component sender;

	public string name;

	public Notification(Component sender, string name)
	{
		this.sender = sender;
		this.name = name;
	}
}
