/*
 * Resolves appointment search attribute names to SearchAttribute descriptors and exposes typed
 * expression helpers for the appointment-specific fields, on top of the base creator's
 * activity-level attributes. The static Parse first asks the inherited TryGetAttribute for a
 * common attribute. If that fails, it runs its own chain of case-insensitive name checks, each
 * accepting either the bare name or the creator's path plus a dot plus the name. Every property
 * getter builds a fresh SearchAttribute tagged with domain, name, type and m_attributePath, and
 * wraps it in a helper whose GetSearchAttribute returns that attribute. Names neither list knows
 * end in an InvalidSearchAttribute exception that carries the rejected name.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
	public class AppointmentSearchExpressionCreator : AppointmentSearchExpressionCreatorBase
	{
		/// <summary>
		/// Hides the base instance Parse with a static version, so a name can be resolved without
		/// first creating a creator. It works on a new default instance, so the path prefix it
		/// accepts and stamps into results is the base default "Appointment". Example:
		/// "appointment.projectid" misses every base check, then matches the ProjectId branch with
		/// case ignored, and yields a DomainId attribute in the Project domain.
		/// </summary>
		public new static SearchAttribute Parse(string AttributeName)
		{
			AppointmentSearchExpressionCreator appointmentSearchExpressionCreator = new AppointmentSearchExpressionCreator();
			// Common attributes such as Id or Summary resolve here; null means the name is not one
			// of them, and the appointment-specific branches below are tried instead.
			SearchAttribute searchAttribute = appointmentSearchExpressionCreator.TryGetAttribute(AttributeName);
			if (searchAttribute == null)
			{
				// string.Compare with ignoreCase true makes every branch case-insensitive; a null
				// name compares unequal to each literal, so it falls through to the exception.
				if (string.Compare(AttributeName, "ProjectId", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".ProjectId", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.ProjectId.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "ContactId", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".ContactId", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.ContactId.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "AppointmentStartDate", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".AppointmentStartDate", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.AppointmentStartDate.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "AppointmentStartDateTime", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".AppointmentStartDateTime", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.AppointmentStartDateTime.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "AppointmentEndDate", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".AppointmentEndDate", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.AppointmentEndDate.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "AppointmentEndDateTime", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".AppointmentEndDateTime", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.AppointmentEndDateTime.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "AppointmentStartDateTimeGMT", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".AppointmentStartDateTimeGMT", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.AppointmentStartDateTimeGMT.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "AppointmentEndDateTimeGMT", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".AppointmentEndDateTimeGMT", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.AppointmentEndDateTimeGMT.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "RegardingSearchType", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".RegardingSearchType", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.RegardingSearchType.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "ProjectModuleId", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".ProjectModuleId", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.ProjectModuleId.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "ProjectStageId", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".ProjectStageId", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.ProjectStageId.GetSearchAttribute();
				}
				else if (string.Compare(AttributeName, "MyProjectMemberRoleId", true) == 0 || string.Compare(AttributeName, appointmentSearchExpressionCreator.m_attributePath + ".MyProjectMemberRoleId", true) == 0)
				{
					searchAttribute = appointmentSearchExpressionCreator.MyProjectMemberRoleId.GetSearchAttribute();
				}
				else
				{
					// Reached only when neither the base list nor this chain recognises the name;
					// the name itself becomes the error parameter.
					throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
				}
			}

			return searchAttribute;
		}

		/// <summary>
		/// Satisfies the interface lookup by delegating to the static Parse above, which builds its
		/// own default instance for the lookup.
		/// </summary>
		public override SearchAttribute GetAttribute(string AttributeName)
		{
			return Parse(AttributeName);
		}

		/// <summary>
		/// Each call builds a new attribute object, so callers never share one descriptor; this one
		/// is a DomainId in the Project domain rather than the Appointment domain.
		/// </summary>
		public DomainIdExpressionHelper ProjectId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Project,
					AttributeName = "ProjectId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		public DomainIdExpressionHelper ContactId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Contact,
					AttributeName = "ContactId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		/// <summary>
		/// Date-only variant tagged DateType; the DateTime properties below share the Appointment
		/// domain but are tagged DateTimeType and wrapped in DateTimeExpressionHelper instead.
		/// </summary>
		public DateExpressionHelper AppointmentStartDate
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Appointment,
					AttributeName = "AppointmentStartDate",
					AttributeType = SearchAttributeTypeIndicator.DateType,
					AttributePath = m_attributePath
				};
				return new DateExpressionHelper(attribute);
			}
		}

		public DateTimeExpressionHelper AppointmentStartDateTime
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Appointment,
					AttributeName = "AppointmentStartDateTime",
					AttributeType = SearchAttributeTypeIndicator.DateTimeType,
					AttributePath = m_attributePath
				};
				return new DateTimeExpressionHelper(attribute);
			}
		}

		public DateExpressionHelper AppointmentEndDate
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Appointment,
					AttributeName = "AppointmentEndDate",
					AttributeType = SearchAttributeTypeIndicator.DateType,
					AttributePath = m_attributePath
				};
				return new DateExpressionHelper(attribute);
			}
		}

		public DateTimeExpressionHelper AppointmentEndDateTime
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Appointment,
					AttributeName = "AppointmentEndDateTime",
					AttributeType = SearchAttributeTypeIndicator.DateTimeType,
					AttributePath = m_attributePath
				};
				return new DateTimeExpressionHelper(attribute);
			}
		}

		/// <summary>
		/// Same shape as the local DateTime properties; only the attribute name differs, so the GMT
		/// distinction is carried entirely by that name.
		/// </summary>
		public DateTimeExpressionHelper AppointmentStartDateTimeGMT
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Appointment,
					AttributeName = "AppointmentStartDateTimeGMT",
					AttributeType = SearchAttributeTypeIndicator.DateTimeType,
					AttributePath = m_attributePath
				};
				return new DateTimeExpressionHelper(attribute);
			}
		}

		public DateTimeExpressionHelper AppointmentEndDateTimeGMT
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Appointment,
					AttributeName = "AppointmentEndDateTimeGMT",
					AttributeType = SearchAttributeTypeIndicator.DateTimeType,
					AttributePath = m_attributePath
				};
				return new DateTimeExpressionHelper(attribute);
			}
		}

		/// <summary>
		/// The helper is typed by ActivityRegardingSearchTypeIndicator, so comparisons take only
		/// that enum, while the attribute is tagged with the Activity domain and EnumType.
		/// </summary>
		public EnumExpressionHelper<ActivityRegardingSearchTypeIndicator> RegardingSearchType
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "RegardingSearchType",
					AttributeType = SearchAttributeTypeIndicator.EnumType,
					AttributePath = m_attributePath
				};
				return new EnumExpressionHelper<ActivityRegardingSearchTypeIndicator>(attribute);
			}
		}

		/// <summary>
		/// ProjectModuleId and ProjectStageId are Project-domain DomainIds like ProjectId,
		/// differing only in name.
		/// </summary>
		public DomainIdExpressionHelper ProjectModuleId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Project,
					AttributeName = "ProjectModuleId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		public DomainIdExpressionHelper ProjectStageId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Project,
					AttributeName = "ProjectStageId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		/// <summary>
		/// The only attribute in this class tagged with the ProjectMemberRole domain.
		/// </summary>
		public DomainIdExpressionHelper MyProjectMemberRoleId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.ProjectMemberRole,
					AttributeName = "MyProjectMemberRoleId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}
	}
}
