/*
 * For each exception that keeps fields, checks that its message carries the constructor's
 * arguments in order, and that it is unchanged after the fields go through a SerializationInfo and
 * back. Also checks that null arguments are stored as empty text, or, for a missing record, as an
 * empty record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Agilent.B1500.Nls;
using Agilent.B1500.Test.Products.ServiceInterface;
using Xunit;

namespace ServiceInterface.Tests
{
	/// <summary>
	/// The messages of the exceptions, and their fields across serialization.
	/// </summary>
	public class ExceptionTests
	{
		/// <summary>
		/// Each exception that keeps fields, with the texts that its message must carry in order.
		/// </summary>
		public static IEnumerable<object[]> Exceptions()
		{
			yield return new object[] { new InvalidAutoExportPathException("D:/out"), new[] { "D:/out" } };
			yield return new object[] { new InvalidAutoExportFileExtensionException(".xyz"), new[] { ".xyz" } };
			yield return new object[] { new TestRecordFormatException("{0}"), new[] { "{0}" } };
			yield return new object[] { new FileNameIncompatibleTestRecordFormatException("{1}", "a/b"), new[] { "{1}", "a/b" } };
			yield return new object[] { new DuplicateOnhandSetupNameException("IdVd", "Group1"), new[] { "IdVd", "Group1" } };
			yield return new object[] { new MissingOnhandSetupException("IdVg", "List1"), new[] { "IdVg", "List1" } };
			// The record's ToString, which leaves the keys out, is the text the message must
			// carry.
			yield return new object[] { new MissingTestRecordException(TestRecordTests.Full()), new[] { TestRecordTests.Full().ToString() } };
			yield return new object[] { new DuplicateOnhandSetupListNameException("List2"), new[] { "List2" } };
		}

		[Theory]
		[MemberData(nameof(Exceptions))]
		public void MessagesCarryTheArgumentsAndFieldsSurviveSerialization(NlsException exception, string[] arguments)
		{
			// Each search starts where the previous argument was found, so the arguments must
			// appear in the given order; a missing one gives -1 and fails.
			int at = 0;
			foreach (string argument in arguments)
			{
				at = exception.Message.IndexOf(argument, at);
				Assert.True(at >= 0, exception.Message);
			}

			StreamingContext context = new StreamingContext();
			// GetObjectData writes the fields into info, and Activator finds the (info, context)
			// constructor to rebuild the exception. Since Message is built from the fields, an
			// equal message shows they came back.
			SerializationInfo info = new SerializationInfo(exception.GetType(), new FormatterConverter());
			exception.GetObjectData(info, context);
			NlsException copy = (NlsException)Activator.CreateInstance(exception.GetType(), info, context);
			Assert.Equal(exception.Message, copy.Message);
		}

		[Fact]
		public void NullArgumentsAreKeptAsEmptyText()
		{
			Assert.Equal(string.Empty, new AutoExportFileCreationException(null, null).Path);
			Assert.Equal(string.Empty, new FileNameIncompatibleTestRecordFormatException(null, null).Format);
			Assert.Equal(string.Empty, new FileNameIncompatibleTestRecordFormatException(null, null).Exceptions);
			Assert.Equal(string.Empty, new DuplicateOnhandSetupNameException(null, null).GroupName);
			Assert.Equal(string.Empty, new MissingOnhandSetupException(null, null).Onhands);
			Assert.Equal(string.Empty, new DuplicateOnhandSetupListNameException(null).Name);
			// A null record is kept as a default record, compared through its text.
			Assert.Equal(new TestRecord().ToString(), new MissingTestRecordException(null).Record.ToString());
		}
	}
}
