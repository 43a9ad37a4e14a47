/*
 * Declares the serializable exceptions for automatic export, record formats, on-hand setups and
 * missing records. Each one replaces null string arguments with empty strings, writes its own
 * values after the base data in GetObjectData, reads them back under the same qualified names in
 * its serialization constructor, and passes them to CreateNlsMessage as message arguments.
 * Path-based export errors share their field and message through AutoExportPathException.
 */
using System;
using System.Runtime.Serialization;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	#region AutoExportFailureException
	/// <summary>
	/// Root of the auto-export errors; it wraps either an NlsException or a SystemException as the
	/// inner cause.
	/// </summary>
	[Serializable]
	public class AutoExportFailureException : NlsException
	{
		protected AutoExportFailureException() { }
		public AutoExportFailureException(NlsException inner) : base(inner) { }
		public AutoExportFailureException(SystemException inner) : base(inner) { }
		public AutoExportFailureException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region AutoExportPathException
	/// <summary>
	/// Base for export errors that concern one path; derived types add no fields, only their own
	/// type.
	/// </summary>
	[Serializable]
	public abstract class AutoExportPathException : AutoExportFailureException
	{
		protected string path;

		public AutoExportPathException(string path) : this(path, null) { }
		public AutoExportPathException(string path, SystemException inner) : base(inner)
		{
			// A null path is stored as empty, so Path and the message argument are never null.
			this.path = (path == null) ? string.Empty : path;
		}

		public AutoExportPathException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Must use the same qualified name as GetObjectData below, or deserialization fails to
			// find the value.
			path = info.GetString(Qualify("path"));
		}

		public string Path { get { return path; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(Qualify("path"), path);
		}

		/// <summary>
		/// The path is the only message argument.
		/// </summary>
		protected override NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key, path); }
	}
	#endregion

	#region NoAutoExportPathException
	/// <summary>
	/// Carries no data; the type alone identifies the error.
	/// </summary>
	[Serializable]
	public class NoAutoExportPathException : AutoExportFailureException
	{
		public NoAutoExportPathException() { }
		public NoAutoExportPathException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region AutoExportPathCreationException
	/// <summary>
	/// Path argument only, or path plus the system error that caused it.
	/// </summary>
	[Serializable]
	public class AutoExportPathCreationException : AutoExportPathException
	{
		public AutoExportPathCreationException(string path) : base(path) { }
		public AutoExportPathCreationException(string path, SystemException inner) : base(path, inner) { }
		public AutoExportPathCreationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region InvalidAutoExportPathException
	/// <summary>
	/// Same shape as AutoExportPathCreationException; only the type differs.
	/// </summary>
	[Serializable]
	public class InvalidAutoExportPathException : AutoExportPathException
	{
		public InvalidAutoExportPathException(string path) : base(path) { }
		public InvalidAutoExportPathException(string path, SystemException inner) : base(path, inner) { }
		public InvalidAutoExportPathException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region AutoExportFileCreationException
	/// <summary>
	/// Always built with the system error that caused it.
	/// </summary>
	[Serializable]
	public class AutoExportFileCreationException : AutoExportPathException
	{
		public AutoExportFileCreationException(string path, SystemException inner) : base(path, inner) { }
		public AutoExportFileCreationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region AutoExportIndexCreationException
	/// <summary>
	/// Same shape as the file creation error.
	/// </summary>
	[Serializable]
	public class AutoExportIndexCreationException : AutoExportPathException
	{
		public AutoExportIndexCreationException(string path, SystemException inner) : base(path, inner) { }
		public AutoExportIndexCreationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region InvalidAutoExportFileExtensionException
	/// <summary>
	/// Keeps the extension in the inherited path field, so Extension and Path return the same
	/// string and the extension is the message argument.
	/// </summary>
	[Serializable]
	public class InvalidAutoExportFileExtensionException : AutoExportPathException
	{
		public InvalidAutoExportFileExtensionException(string extension) : base(extension) { }
		public InvalidAutoExportFileExtensionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public string Extension { get { return Path; } }
	}
	#endregion

	#region NoAutoExportXsltException
	/// <summary>
	/// Carries no data, like NoAutoExportPathException.
	/// </summary>
	[Serializable]
	public class NoAutoExportXsltException : AutoExportFailureException
	{
		public NoAutoExportXsltException() { }
		public NoAutoExportXsltException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region InvalidAutoExportXsltException
	/// <summary>
	/// The path argument holds the XSLT location in question.
	/// </summary>
	[Serializable]
	public class InvalidAutoExportXsltException : AutoExportPathException
	{
		public InvalidAutoExportXsltException(string path) : base(path) { }
		public InvalidAutoExportXsltException(string path, SystemException inner) : base(path, inner) { }
		public InvalidAutoExportXsltException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion

	#region TestRecordFormatException
	/// <summary>
	/// Holds the format string; null is stored as empty, and it becomes the message argument.
	/// </summary>
	[Serializable]
	public class TestRecordFormatException : NlsException
	{
		protected string format;

		public TestRecordFormatException(string format) : this(format, null) { }
		public TestRecordFormatException(string format, SystemException inner) : base(inner)
		{
			this.format = (format == null) ? string.Empty : format;
		}

		public TestRecordFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			format = info.GetString(Qualify("format"));
		}

		public string Format { get { return format; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(Qualify("format"), format);
		}

		protected override NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key, format); }
	}
	#endregion

	#region FileNameIncompatibleTestRecordFormatException
	/// <summary>
	/// Adds a second string, which is stored and serialized beside the format and becomes the
	/// second message argument.
	/// </summary>
	[Serializable]
	public class FileNameIncompatibleTestRecordFormatException : TestRecordFormatException
	{
		string exceptions;
		public FileNameIncompatibleTestRecordFormatException(string format, string exceptions) : base(format) { this.exceptions = (exceptions == null) ? string.Empty : exceptions; }
		public FileNameIncompatibleTestRecordFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			exceptions = info.GetString(Qualify("exceptions"));
		}

		public string Exceptions { get { return exceptions; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(Qualify("exceptions"), exceptions);
		}

		protected override NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key, format, exceptions); }
	}
	#endregion

	#region DuplicateOnhandSetupNameException
	/// <summary>
	/// Holds a setup name and a group name, with nulls stored as empty; both become message
	/// arguments in that order.
	/// </summary>
	[Serializable]
	public class DuplicateOnhandSetupNameException : NlsException
	{
		private string setupName;
		private string groupName;
		public DuplicateOnhandSetupNameException(string setupName, string groupName)
		{
			this.setupName = (setupName == null) ? string.Empty : setupName;
			this.groupName = (groupName == null) ? string.Empty : groupName;
		}

		public DuplicateOnhandSetupNameException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			setupName = info.GetString(Qualify("setupName"));
			groupName = info.GetString(Qualify("groupName"));
		}

		public string SetupName { get { return setupName; } }
		public string GroupName { get { return groupName; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(Qualify("setupName"), setupName);
			info.AddValue(Qualify("groupName"), groupName);
		}

		protected override NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key, setupName, groupName); }
	}
	#endregion

	#region MissingOnhandSetupException
	/// <summary>
	/// Holds a setup and an on-hand list text; null becomes empty and both feed the message in that
	/// order.
	/// </summary>
	[Serializable]
	public class MissingOnhandSetupException : NlsException
	{
		private string setup;
		private string onhands;
		public MissingOnhandSetupException(string setup, string onhands)
		{
			this.setup = (setup == null) ? string.Empty : setup;
			this.onhands = (onhands == null) ? string.Empty : onhands;
		}

		public MissingOnhandSetupException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			setup = info.GetString(Qualify("setup"));
			onhands = info.GetString(Qualify("onhands"));
		}

		public string Setup { get { return setup; } }
		public string Onhands { get { return onhands; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(Qualify("setup"), setup);
			info.AddValue(Qualify("onhands"), onhands);
		}

		protected override NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key, setup, onhands); }
	}
	#endregion

	#region MissingTestRecordException
	[Serializable]
	public class MissingTestRecordException : NlsException
	{
		/// <summary>
		/// The whole record is serialized as one value, which works because TestRecord is
		/// [Serializable].
		/// </summary>
		TestRecord record;

		public MissingTestRecordException(TestRecord record) : this(record, null) { }
		public MissingTestRecordException(TestRecord record, NlsException inner) : base(inner)
		{
			// A null record becomes a new empty TestRecord, so Record and the message never see
			// null.
			this.record = (record == null) ? new TestRecord() : record;
		}

		public MissingTestRecordException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			record = (TestRecord)info.GetValue(Qualify("record"), typeof(TestRecord));
		}

		public TestRecord Record { get { return record; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(Qualify("record"), record);
		}

		/// <summary>
		/// The message shows the record through TestRecord.ToString.
		/// </summary>
		protected override NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key, record.ToString()); }
	}
    #endregion

    #region DuplicateOnhandSetupListNameException
    /// <summary>
    /// Holds one name, null stored as empty, used as the only message argument.
    /// </summary>
    [Serializable]
    public class DuplicateOnhandSetupListNameException : NlsException
    {
        private string name;
        public DuplicateOnhandSetupListNameException(string name)
        {
            this.name = (name == null) ? string.Empty : name;
        }

        public DuplicateOnhandSetupListNameException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            name = info.GetString(Qualify("name"));
        }

        public string Name { get { return name; } }
       
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(Qualify("name"), name);
        }

        protected override NlsMessage CreateNlsMessage(string key) { return new NlsMessage(key, name); }
    }
    #endregion
}
