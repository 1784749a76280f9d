/*
 * Groups four project contracts: a member entry, a field value that extends FieldData with add and
 * view flags, a field definition, and a project type. They nest. ProjectTypeData holds lists of
 * ProjectFieldDefinitionData and ProjectRoleData, while ProjectMemberData carries its own role
 * list and a ContactData. Every member uses Order 1, so each class serializes its own members in
 * alphabetical order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalsaRen.InterAction.API.Transport.Objects
{
	#region ProjectMemberData

	[DataContract(Name = "ProjectMemberData", Namespace = TransportConstants.DefaultNamespace)]
	public class ProjectMemberData : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string ProjectId { get; set; }

		/// <summary>
		/// This is a public field rather than a property. DataMember works on fields too, so it
		/// serializes the same way as its neighbours.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public string ProjectName;

		[DataMember(IsRequired = false, Order = 1)]
		public string ProjectResponsibility { get; set; }

		/// <summary>
		/// A plain bool, so when the element is absent on input the value stays false and absence
		/// can't be told from an explicit false.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public bool IsProjectMemberActive { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public List<ProjectRoleData> ProjectRoles { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string DisplayName { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string Id { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public ContactData Contact { get; set; }
	}

	#endregion ProjectMemberData

	#region ProjectFieldData

	/// <summary>
	/// Inherits FieldData, so the base class's data members are written before CanAdd and CanView.
	/// </summary>
	[DataContract(Name = "ProjectFieldData", Namespace = TransportConstants.DefaultNamespace)]
	public class ProjectFieldData : FieldData
	{
		[DataMember(IsRequired = false, Order = 1)]
		public bool? CanAdd { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool? CanView { get; set; }
	}

	#endregion ProjectFieldData

	#region ProjectFieldDefinitionData

	[DataContract(Name = "ProjectFieldDefinitionData", Namespace = TransportConstants.DefaultNamespace)]
	public class ProjectFieldDefinitionData : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Id { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string Name { get; set; }

		[DataMember(Order = 1)]
		public string PluralName { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string DataType { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool? IsMultiValue { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool? IsMultiValueUnique { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool? UsesSecondaryField { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string SecondaryFieldName { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public short? DisplayOrder { get; set; }

		/// <summary>
		/// Each constraint member is a separate reference and may be null. Nothing in this class
		/// links which one is set to the DataType string.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public AdditionalFieldListConstraintData ListConstraints { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public AdditionalFieldStringConstraintData StringConstraints { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public AdditionalFieldIntegerConstraintData IntegerConstraints { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public AdditionalFieldDecimalConstraintData DecimalConstraints { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public AdditionalFieldDateConstraintData DateConstraints { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public AdditionalFieldBooleanConstraintData BooleanConstraints { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public AdditionalFieldUserConstraintData UserConstraints { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditDateTime { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string LastEditId { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CreateDateTime { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string CreateId { get; set; }

		/// <summary>
		/// A non-nullable int, so a missing element leaves it at zero on deserialization.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public int SecurityGroup { get; set; }
	}

	#endregion ProjectFieldDefinitionData

	#region ProjectTypeData

	/// <summary>
	/// Unlike the nullable flags of ProjectFieldDefinitionData, the four flags here are plain bools
	/// and default to false when missing from input.
	/// </summary>
	[DataContract(Name = "ProjectTypeData", Namespace = TransportConstants.DefaultNamespace)]
	public class ProjectTypeData : TransportDataObject
	{
		[DataMember(IsRequired = false, Order = 1)]
		public string Id { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string Name { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public string PluralName { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool IsActive { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool IsSearchable { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool CanAdd { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public bool CanView { get; set; }

		/// <summary>
		/// Definitions and role types are carried inline, so serializing a type writes its whole
		/// nested graph of definitions and their constraint objects.
		/// </summary>
		[DataMember(IsRequired = false, Order = 1)]
		public List<ProjectFieldDefinitionData> FieldDefinitions { get; set; }

		[DataMember(IsRequired = false, Order = 1)]
		public List<ProjectRoleData> RoleTypes { get; set; }
	}

	#endregion ProjectTypeData
}
