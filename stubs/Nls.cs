// Stand-in for the Nls assembly of the larger program: the base of its localized exceptions and
// their messages. No message catalogue is kept; a message's text is its key and its arguments.
using System;
using System.Runtime.Serialization;

namespace Agilent.B1500.Nls
{
	#region NlsMessage
	/// <summary>
	/// A localizable message: a key and the arguments that fill it.
	/// </summary>
	public class NlsMessage
	{
		string key;
		string[] args;

		public NlsMessage(string key, params string[] args)
		{
			this.key = key;
			this.args = args;
		}

		/// <summary>
		/// The key followed by the arguments, for example "Key: first, second".
		/// </summary>
		public override string ToString() { return (args.Length == 0) ? key : key + ": " + string.Join(", ", args); }
	}
	#endregion

	#region NlsException
	/// <summary>
	/// Base of the localized exceptions; the message is built on demand from the exception's own
	/// key, its type's name.
	/// </summary>
	[Serializable]
	public class NlsException : Exception
	{
		public NlsException() { }
		public NlsException(NlsException inner) : base(null, inner) { }
		public NlsException(SystemException inner) : base(null, inner) { }
		public NlsException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public override string Message { get { return CreateNlsMessage(GetType().Name).ToString(); } }

		/// <summary>
		/// Key under which a subclass keeps one of its own fields; the prefix keeps it apart from
		/// the keys that Exception writes.
		/// </summary>
		protected string Qualify(string name) { return typeof(NlsException).FullName + "." + name; }

		protected virtual NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key); }
	}
	#endregion
}
