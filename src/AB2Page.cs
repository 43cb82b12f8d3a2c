/*
 * A base page container with an empty virtual Start hook that pages can override.
 */
using Stores;

using UnityEngine;

using TinyJSON;

public class AB2Page : FContainer
{
    public AB2Page()
    {
    }
	
	public virtual void Start()
	{
	}
}
