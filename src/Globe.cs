/*
 * Static carousel state shared across components: HistoryInit fills it in initItem, and Move items
 * read and step the current index.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Globe : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static int list_count;

	[NonSerialized]
	public static int list_currentIndex;

	[NonSerialized]
	public static int list_offset;

	[NonSerialized]
	public static string list_go_name;

	[NonSerialized]
	public static int list_offsetIndex;
}
