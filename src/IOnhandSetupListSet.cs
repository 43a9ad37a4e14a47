/*
 * Declares the collection of on-hand setup lists: enumerating, adding, renaming and removing
 * lists, holding one effective list, and moving lists in and out through PackageTransporter
 * objects. Each Import overload returns an array of NlsException values, and each Export overload
 * returns a PackageTransporter.
 */
using System;
using System.Threading;
using Agilent.B1500.Nls;
using Agilent.B1500.DataModels;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	/// <summary>Represents the set of on-hand setup lists.</summary>
	public interface IOnhandSetupListSet : IDescriptorSet, ICloneable
	{
		#region Properties
		/// <summary>
		/// Both handles are AutoResetEvent objects, so each Set releases one waiting thread and
		/// then the event resets itself.
		/// </summary>
		AutoResetEvent EffectiveListChangeAsserter { get; }
		AutoResetEvent EffectiveListChangeSyncer { get; }
		IOnhandSetupList EffectiveList { get; set; }
		#endregion

		#region Methods
		IOnhandSetupList[] Enumerate();
		void SetName(IOnhandSetupList ohsl, string name);
		IOnhandSetupList Add(string name);
		void Remove(IOnhandSetupList ohsl);
		NlsException[] ImportSetup(PackageTransporter transporter);
		NlsException[] Import(PackageTransporter transporter);
		NlsException[] Import(PackageTransporter transporter, string sourceName, string destinationName);
		NlsException[] Import(PackageTransporter transporter, out IOnhandSetupList[] imported);
		PackageTransporter Export();
		PackageTransporter Export(IOnhandSetupList[] exportees);
		PackageTransporter ExportEffectiveList();
		PackageTransporter ExportFavoriteSetup(ITestSetupProfile profile);
		void StartWarmingUpEffectiveList(TimeSpan delay);
		void StopWarmingUpEffectiveList();
		void Exists(PackageTransporter transporter);
		#endregion
	}
}
