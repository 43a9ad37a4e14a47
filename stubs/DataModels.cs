// Stand-in for the DataModels assembly of the larger program: only the types that the library
// names, with none of their members.
namespace Agilent.B1500.DataModels
{
	/// <summary>Describes one item of the program.</summary>
	public interface IDescriptor
	{
	}

	/// <summary>Describes a set of items of the program.</summary>
	public interface IDescriptorSet
	{
	}
}
