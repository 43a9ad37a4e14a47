using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting.Program.ServiceInterface;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents a group of program component providers for on-hand setups.</summary>
	public interface IOnhandSetupPluginProviderGroup : IProgramComponentProviderGroup
	{
		#region Properties
		/// <summary>
		/// Descriptor set of preset groups; Enumerate takes one of them and returns its providers.
		/// </summary>
		IDescriptorSet PresetGroups { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Lists the providers belonging to the given preset group.
		/// </summary>
		IProgramComponentProvider[] Enumerate(IDescriptor presetGroup);
		#endregion
	}
}
