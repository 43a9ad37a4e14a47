/*
 * Defines string patterns that a caller tests against text with Matches. The base class keeps a
 * never-null value and cloning support; SubstringPattern matches when that value occurs anywhere
 * in the tested string.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Test.Products.ServiceInterface
{
	#region StringPattern
	[Serializable, XmlRoot("StringPattern", Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public abstract class StringPattern : ICloneable
	{
		protected string value;

		protected StringPattern() : this(string.Empty) {}
		/// <summary>
		/// Null becomes empty here and in the Value setter, so derived Matches code can rely on a
		/// non-null value.
		/// </summary>
		protected StringPattern(string value) { this.value = (value == null) ? string.Empty : value; }
		protected StringPattern(StringPattern source) { value = source.value; }

		public abstract StringPattern Clone();		

		public string Value { get { return value; } set { this.value = (value == null) ? string.Empty : value; } }

		public abstract bool Matches(string expression);		

		#region ICloneable Members
		object ICloneable.Clone() {	return Clone(); }
		#endregion
	}
	#endregion

	#region SubstringPattern
	[Serializable, XmlRoot("SubstringPattern", Namespace="Agilent.B1500.Test.Products.ServiceInterface")]
	public class SubstringPattern : StringPattern
	{
		public SubstringPattern() {}
		public SubstringPattern( string value ) : base( value ) {}
		protected SubstringPattern(SubstringPattern source) : base(source) {}

		public override StringPattern Clone() { return new SubstringPattern(this); }

		/// <summary>
		/// Case-sensitive search. A null expression never matches; an empty pattern matches every
		/// non-null string, since IndexOf of "" returns 0.
		/// </summary>
		public override bool Matches(string expression)
		{
			return (expression != null) && (expression.IndexOf(value) >= 0);
		}
	}
	#endregion
}
