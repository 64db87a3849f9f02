// Stand-in for TouchScript (a Unity multi-touch library): the InputSource base that input sources derive from, and
// Tags, the set of tags that marks the pointers a source makes.
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript
{
	[System.Serializable]
	public sealed class Tags
	{
		[SerializeField] List<string> tagList = new List<string>();

		public Tags(string tag)
		{
			tagList.Add(tag);
		}
	}
}

namespace TouchScript.InputSources
{
	public abstract class InputSource : MonoBehaviour
	{
	}
}
