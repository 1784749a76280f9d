/*
 * Defines the activity-level search attributes that appointment searches share, and resolves
 * attribute names to them. A creator carries an attribute path, "Appointment" unless a module name
 * is given. That path is stamped into every attribute it builds and is also accepted as a name
 * prefix. TryGetAttribute maps a name to an attribute or to null, Parse turns null into an
 * InvalidSearchAttribute exception, and GetAttribute is the virtual interface entry point that
 * subclasses widen. Most properties return expression helpers around a freshly built attribute;
 * TrueExpression and FalseExpression return ready-made SearchExpressions instead.
 */
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
	public class AppointmentSearchExpressionCreatorBase : ISearchExpressionCreator
	{
		/// <summary>
		/// Serves as the dotted prefix accepted in names and is copied into each attribute's
		/// AttributePath.
		/// </summary>
		protected string m_attributePath = "Appointment";

		public AppointmentSearchExpressionCreatorBase()
		{
		}

		/// <summary>
		/// module replaces the default path, so both the accepted name prefixes and the
		/// AttributePath values follow it.
		/// </summary>
		public AppointmentSearchExpressionCreatorBase(string module)
		{
			m_attributePath = module;
		}

		/// <summary>
		/// Returns null rather than throwing, so a subclass can try its own names after these.
		/// Matching ignores case and accepts either the bare name or path + "." + name; with path
		/// "Appointment", both "summary" and "APPOINTMENT.Summary" select Summary.
		/// </summary>
		protected virtual SearchAttribute TryGetAttribute(string AttributeName)
		{
			// Attributes are taken from an instance with the same path, so both the returned
			// AttributePath and the accepted name prefix follow m_attributePath.
			AppointmentSearchExpressionCreatorBase appointmentSearchExpressionCreatorBase = new AppointmentSearchExpressionCreatorBase(m_attributePath);
			SearchAttribute searchAttribute = null;
			if (string.Compare(AttributeName, "Id", true) == 0 || string.Compare(AttributeName, m_attributePath + ".Id", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.Id.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "ActivityTypeId", true) == 0 || string.Compare(AttributeName, m_attributePath + ".ActivityTypeId", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.ActivityTypeId.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "ActivityTypeGroupId", true) == 0 || string.Compare(AttributeName, m_attributePath + ".ActivityTypeGroupId", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.ActivityTypeGroupId.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "Summary", true) == 0 || string.Compare(AttributeName, m_attributePath + ".Summary", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.Summary.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "Organizer", true) == 0 || string.Compare(AttributeName, m_attributePath + ".Organizer", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.Organizer.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "OriginatorId", true) == 0 || string.Compare(AttributeName, m_attributePath + ".OriginatorId", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.OriginatorId.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "IsAvailableToClients", true) == 0 || string.Compare(AttributeName, m_attributePath + ".IsAvailableToClients", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.IsAvailableToClients.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "FolderId", true) == 0 || string.Compare(AttributeName, m_attributePath + ".FolderId", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.FolderId.GetSearchAttribute();
			}
			else if (string.Compare(AttributeName, "TrueExpression", true) == 0 || string.Compare(AttributeName, m_attributePath + ".TrueExpression", true) == 0)
			{
				// These two are SearchExpressions, not helpers, so the attribute is read from
				// their SearchAttribute property rather than through GetSearchAttribute.
				searchAttribute = appointmentSearchExpressionCreatorBase.TrueExpression.SearchAttribute;
			}
			else if (string.Compare(AttributeName, "FalseExpression", true) == 0 || string.Compare(AttributeName, m_attributePath + ".FalseExpression", true) == 0)
			{
				searchAttribute = appointmentSearchExpressionCreatorBase.FalseExpression.SearchAttribute;
			}

			return searchAttribute;
		}

		/// <summary>
		/// Throws InvalidSearchAttribute with the name when TryGetAttribute finds nothing, so any
		/// value it returns is non-null.
		/// </summary>
		public SearchAttribute Parse(string AttributeName)
		{
			SearchAttribute searchAttribute = TryGetAttribute(AttributeName);
			if (searchAttribute == null)
			{
				throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
			}

			return searchAttribute;
		}

		/// <summary>
		/// Virtual so a subclass can widen the accepted names; at this level only the names in
		/// TryGetAttribute are accepted.
		/// </summary>
		public virtual SearchAttribute GetAttribute(string AttributeName)
		{
			return Parse(AttributeName);
		}

		/// <summary>
		/// Tagged DomainId in the Activity domain and wrapped in a DomainIdExpressionHelper, like
		/// the other identifier fields of this class.
		/// </summary>
		public DomainIdExpressionHelper Id
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "Id",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		public DomainIdExpressionHelper ActivityTypeId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "ActivityTypeId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		public DomainIdExpressionHelper ActivityTypeGroupId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "ActivityTypeGroupId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		public StringExpressionHelper Summary
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "Summary",
					AttributeType = SearchAttributeTypeIndicator.StringType,
					AttributePath = m_attributePath
				};
				return new StringExpressionHelper(attribute);
			}
		}

		/// <summary>
		/// Organizer is the only attribute in this class tagged with the Appointment domain; all
		/// the others use Activity.
		/// </summary>
		public StringExpressionHelper Organizer
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Appointment,
					AttributeName = "Organizer",
					AttributeType = SearchAttributeTypeIndicator.StringType,
					AttributePath = m_attributePath
				};
				return new StringExpressionHelper(attribute);
			}
		}

		public DomainIdExpressionHelper OriginatorId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "OriginatorId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		/// <summary>
		/// Its helper is typed to bool, so only true or false can be compared against this
		/// attribute.
		/// </summary>
		public BoolExpressionHelper IsAvailableToClients
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "IsAvailableToClients",
					AttributeType = SearchAttributeTypeIndicator.BoolType,
					AttributePath = m_attributePath
				};
				return new BoolExpressionHelper(attribute);
			}
		}

		public DomainIdExpressionHelper FolderId
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "FolderId",
					AttributeType = SearchAttributeTypeIndicator.DomainId,
					AttributePath = m_attributePath
				};
				return new DomainIdExpressionHelper(attribute);
			}
		}

		/// <summary>
		/// A constant expression rather than a field: it is built with IsEqualTo on a StringType
		/// attribute named TrueExpression. The compound parser's pattern recognises names ending in
		/// TrueExpression or FalseExpression without any operator or value.
		/// </summary>
		public SearchExpression TrueExpression
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "TrueExpression",
					AttributeType = SearchAttributeTypeIndicator.StringType,
					AttributePath = m_attributePath
				};
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, attribute, "");
			}
		}

		/// <summary>
		/// Same shape as TrueExpression; only the attribute name tells the two apart.
		/// </summary>
		public SearchExpression FalseExpression
		{
			get
			{
				SearchAttribute attribute = new SearchAttribute
				{
					AttributeDomainType = SearchDomainTypeIndicator.Activity,
					AttributeName = "FalseExpression",
					AttributeType = SearchAttributeTypeIndicator.StringType,
					AttributePath = m_attributePath
				};
				return new SearchExpression(ExpressionOperatorIndicator.IsEqualTo, attribute, "");
			}
		}
	}
}
