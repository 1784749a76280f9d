/*
 * Names a project field to sort by and converts it to and from text of the form
 * "Project.Fields.<id>"; for example, id 12 gives "Project.Fields.12". Parsing ignores case and
 * also accepts "projectname" and "default". Any other text falls back to Default, which holds the
 * same id as ProjectName. Its public static Parse and IsValidValue are the pair ExtensibleEnum
 * looks up by reflection for non-enum types.
 */
using System;
using Interface.Foundation.Common;


namespace ZalsaRen.InterAction.API.Common.Enumeration
{
	public struct ProjectSortFields
	{
		readonly int m_definitionId;
		const string FieldPrefix = "Project.Fields.";

		public static readonly ProjectSortFields Default = new ProjectSortFields(InterActionConstants.ProjectFieldId.Name);
		public static readonly ProjectSortFields ProjectName = new ProjectSortFields(InterActionConstants.ProjectFieldId.Name);

		public static ProjectSortFields Field(DomainId definitionId)
		{
			return new ProjectSortFields(definitionId);
		}

		ProjectSortFields(int definitionId)
		{
			m_definitionId = definitionId;
		}
		ProjectSortFields(DomainId definitionId) : this(definitionId.SingleId)
		{

		}

		public DomainId DefinitionId
		{
			get { return m_definitionId; }
		}

		public override string ToString()
		{
			return FieldPrefix + m_definitionId;
		}



		public static ProjectSortFields Parse(string svalue)
		{
			ProjectSortFields result;
			TryParse(svalue, out result);
			return result;
		}


		public static bool IsValidValue(string svalue)
		{
			ProjectSortFields ignored;

			return TryParse(svalue, out ignored);
		}

		static bool TryParse(string svalue, out ProjectSortFields value)
		{
			var isParsed = false;

			// Parse returns this value unchanged when parsing fails, so it never throws on bad
			// text.
			value = ProjectSortFields.Default;

			var lowerCasePrefix = FieldPrefix.ToLowerInvariant();

			if (svalue != null)
			{
				svalue = svalue.ToLowerInvariant();
				if (svalue == "projectname" || svalue == "default")
				{
					value = ProjectSortFields.ProjectName;
					isParsed = true;
				}
				else
				{
					if (svalue.StartsWith(lowerCasePrefix))
					{
						var definitionIdPart = svalue.Substring(lowerCasePrefix.Length);
						int definitionId;
						// The text after the prefix must be a whole int; "Project.Fields.abc"
						// leaves isParsed false.
						isParsed = int.TryParse(definitionIdPart, out definitionId);
						if (isParsed)
						{
							value = new ProjectSortFields(definitionId);
						}
					}
				}
			}

			return isParsed;
		}

	}
}
