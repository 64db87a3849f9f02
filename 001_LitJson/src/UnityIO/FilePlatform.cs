/*
 * Base file operations whose virtual methods do nothing: reads return empty results, Exists
 * returns false, and writes, appends, moves and deletes have no effect; subclasses may override
 * any of them.
 */
namespace UnityIO
{
	internal class FilePlatform
	{
		public virtual byte[] ReadAllBytes(string path)
		{
			// Returns a new empty array, not null, so callers can read Length directly.
			return new byte[0];
		}

		public virtual void WriteAllBytes(string path, byte[] bytes)
		{
		}

		public virtual void Delete(string path)
		{
		}

		public virtual bool Exists(string path)
		{
			return false;
		}

		public virtual void AppendAllText(string path, string contents)
		{
		}

		public virtual string ReadAllText(string path)
		{
			return string.Empty;
		}

		public virtual void WriteAllText(string path, string data)
		{
		}

		public virtual void Move(string src, string dest)
		{
		}

		public virtual string[] ReadAllLines(string path)
		{
			return new string[0];
		}

		public virtual void WriteAllLines(string path, string[] data)
		{
		}
	}
}
