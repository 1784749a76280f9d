namespace ZalsaRen.InterAction.API.Transport.HelpGeneration
{
	using System;

	/// <summary>
	/// Provides additional help information for transport objects.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property, Inherited = false, AllowMultiple = false )]
	public sealed class IaHelpAttribute : Attribute
	{
		/// <summary>
		/// An object that typically represents a sample value for a data element.
		/// </summary>
		public Object SampleValue { get; set; }

		/// <summary>
		/// Default values to show for use where an id property is expected.
		/// </summary>
		public static class DefaultValueSamples
		{
			/// <summary>
			/// Typical id value used in requests and responses as a string.
			/// </summary>
			public const String SingleIdAsString = "761";

			/// <summary>
			/// Typical id value used in requests and responses as an int.
			/// </summary>
			public const Int32 SingleIdAsInt = 761;

			/// <summary>
			/// Typical related entity id represented as a string value. The first portion is the id of related entity and second in the parent. 
			/// </summary>
			public const String DualIdAsString = "2i2212";
		}
	}
}
