/*
 * Base directory operations that do nothing; Exists returns false, and subclasses may override
 * each method.
 */
namespace UnityIO
{
	internal class DirectoryPlatform
	{
		public virtual bool Exists(string path)
		{
			return false;
		}

		public virtual void Delete(string path, bool recursive)
		{
		}

		public virtual void CreateDirectory(string path)
		{
		}
	}
}
