namespace ZalsaRen.InterAction.API.Transport.Objects
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	#region EmployeeConnectionData

	/// <summary>
	/// An employee connection is a company, its connected employees and the relationships that connect the employee to the company, and the relationships that connect the coworkers that the employee is connected to via a coworker connection
	/// </summary>
	[DataContract( Name = "EmployeeConnectionData", Namespace = "http://www.crm-schemas.example/v6.1/API/Transport")]
	public class EmployeeConnectionData : ContactConnectionData
	{
		/// <summary>
		/// The collection of relationships that connect the employee to the company.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<RelationshipData> MyRelationships { get; set; }

		/// <summary>
		/// The collection of relationship that connect the employee's coworkers to the employee.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<RelationshipData> CoworkerRelationships { get; set; }
	}
	#endregion EmployeeConnectionData
}
