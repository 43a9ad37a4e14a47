using System.IO;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents a map of xml appendices keyed by name.</summary>
	public interface IXmlAppendixMap
	{
		#region Properties
		/// <summary>Gets the number of appendices.</summary>
		int Count { get; }
		#endregion

		#region Methods
		/// <summary>Gets the keys of all appendices.</summary>
		string[] GetKeys();

		/// <summary>Gets the appendix of the specified key as a memory stream.</summary>
		MemoryStream GetAsMemoryStream(string key);

		/// <summary>Sets the appendix of the specified key.</summary>
		void Set(string key, MemoryStream ms);
		#endregion
	}
}
