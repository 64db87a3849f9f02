// Stand-in for the Siaqodb object database's attributes: Index and Ignore only mark the fields 003 stores or skips.
using System;

namespace Sqo.Attributes
{
	public class IndexAttribute : Attribute
	{
	}

	public class IgnoreAttribute : Attribute
	{
	}
}
