namespace ZalsaRen.InterAction.API.Common
{
	/// <summary>
	/// Provides read access to the password property
	/// </summary>
	/// <remarks>
	/// This interface exists so the API will be able to read the password
	/// and not allow client applications to see the contents. This is so
	/// we can use the toString method to serialize appropriate data to the
	/// server. This is not currently implemented on any classes serializable
	/// to the server because no class contains a password property. It is
	/// being implemented for future use.
	/// </remarks>
	public interface IPasswordAccessibility
	{
		/// <summary>
		/// Returns the password. Not CLS Compliant
		/// </summary>
		string Password { get; }
	}
}
