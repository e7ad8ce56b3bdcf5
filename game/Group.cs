/*
 * Serializable data holding a named set of game objects with frozen and hidden flags.
 */
using System;

[Serializable]
public class Group
{
	public string name;
	public UnityEngine.GameObject[] objects;
	public bool frozen;
	public bool hidden;
}
