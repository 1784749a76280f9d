/*
 * Wraps the CRM proxy's custom-entity calls as typed operations on domain objects. Each public
 * method builds a transport request, either through the connection's builder factory or from
 * search-criteria and return-option objects, and sends it through a new CRMProxy. A non-success
 * ErrorCode is logged and raised as DotNetAPIException, and the reply is converted back into
 * domain objects. Every call runs inside PerformanceMeasure.ExecuteAndAggregate, so the result is
 * stored in a local inside the delegate and returned once the delegate has finished.
 * FindCustomEntities does the most work: it resolves definition ids against definition data sent
 * in the same response, rekeys fields by identifier, and attaches projects and contacts as
 * sub-objects. GetCustomEntityDefinition is a keyed lookup built on FindCustomEntityDefinitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using PerformanceMeasure = Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Every method takes its proxy endpoint from Connection.RESTAPIUrl and passes
    /// CurrentConnection both to the proxy and for builder lookup.
    /// </summary>
    public class CustomEntityManager : BaseManager
    {
        public CustomEntityManager(Connection connection) : base(connection)
        {}

        /// <summary>
        /// Creates the entity on the server and writes the server-assigned id back into the passed
        /// object, which is then marked loaded; the same id is returned, so the caller's object is
        /// changed in place.
        /// </summary>
        public DomainId AddCustomEntity(CustomEntity customEntity)
        {
            // Stays null unless the delegate reaches the end of the try block; the catch blocks
            // below do not rethrow, so if HandleException returns normally the method returns
            // null.
            DomainId customEntityId = null;
            // The text names this call in the aggregated timing.
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "CustomEntityManager.AddCustomEntity(CustomEntity)", delegate
            {
                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    // The builder turns the domain object into the CustomEntityData transport
                    // shape the proxy expects; Add and Update share this conversion.
                    ZalsaRen.InterAction.API.Transport.Objects.CustomEntityData requestObj = CurrentConnection.BuilderFactory.GetCustomEntityBuilder().BuildTransportObject(customEntity);
                    AddCustomEntityResponse response = proxy.AddCustomEntity(CurrentConnection,requestObj);
                    // Server-side failures come back as an error code rather than an exception.
                    // They are logged with this class and method name and raised as
                    // DotNetAPIException with the server's code and text, so nothing after this
                    // block runs on failure.
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    // Warnings are checked only after the error code has shown success.
                    CheckForSystemWarnings(response);

                    // The response carries the new id as a string; DomainId.Parse turns it into
                    // the domain id type before the object is marked loaded.
                    customEntity.Id = DomainId.Parse(response.CustomEntityId);
                    customEntity.MarkLoaded();
                    customEntityId = customEntity.Id;
                }
                catch (System.ServiceModel.FaultException e)
                {
                    // Transport faults, socket errors and communication errors are handed to
                    // HandleException; unlike FindCustomEntities, there is no rethrow here.
                    HandleException(e);
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    HandleException(e);
                }
                catch (System.ServiceModel.CommunicationException e)
                {
                    HandleException(e);
                }
            });
            return customEntityId;
        }

        /// <summary>
        /// Sends the whole entity, converted by the same builder as AddCustomEntity; nothing from
        /// the response is copied back onto the object.
        /// </summary>
        public void UpdateCustomEntity(CustomEntity customEntity)
        {
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "CustomEntityManager.UpdateCustomEntity(CustomEntity)", delegate
            {
                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    ZalsaRen.InterAction.API.Transport.Objects.CustomEntityData requestObj = CurrentConnection.BuilderFactory.GetCustomEntityBuilder().BuildTransportObject(customEntity);
                    UpdateCustomEntityResponse response = proxy.UpdateCustomEntity(CurrentConnection, requestObj);
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);
                }
                catch (System.ServiceModel.FaultException e)
                {
                    // Same handling as in AddCustomEntity: no rethrow after HandleException.
                    HandleException(e);
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    HandleException(e);
                }
                catch (System.ServiceModel.CommunicationException e)
                {
                    HandleException(e);
                }
            });
        }

        /// <summary>
        /// The delete is addressed by the id's string form together with the entity identifier.
        /// There is no try/catch, so transport exceptions from the proxy reach the caller
        /// unchanged, and warnings are not checked on this path.
        /// </summary>
        public void DeleteCustomEntity(DomainId id, string entityIdentifier)
        {
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "CustomEntityManager.DeleteCustomEntity(DomainId, string)", delegate
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                DeleteCustomEntityResponse response = proxy.DeleteCustomEntity(CurrentConnection, id.ToString(), entityIdentifier);
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }
            });
        }

        /// <summary>
        /// Runs a paged search and returns fully assembled entities. Each entity's definition and
        /// field definitions are replaced by the full objects sent in the same response, its fields
        /// are rekeyed by field identifier, and the response's projects and contacts are attached
        /// as sub-objects. Paging figures are written back into pageContext.
        /// </summary>
        public IList<CustomEntity> FindCustomEntities(CustomEntitySearchCriteria searchCriteria, CustomEntityReturnOptions returnOptions, PageContext pageContext)
        {
            IList<CustomEntity> foundCustomEntities = null;
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "CustomEntityManager.FindCustomEntities(CustomEntitySearchCriteria, CustomEntityReturnOptions)", delegate
            {
                // Validation runs before the try block, so its exceptions bypass the transport
                // catch handlers below.
                ManagerArgumentValidator.ValidateArguments(searchCriteria, returnOptions, pageContext);

                try
                {
                    CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                    // Criteria, return options and page context each build their own transport
                    // form; the response bundles the entities with the definitions, field
                    // definitions, projects and contacts they refer to.
                    ZalsaRen.InterAction.API.Transport.Responses.FindCustomEntitiesResponse response = proxy.FindCustomEntities(CurrentConnection, searchCriteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields(), pageContext.BuildTransportPageContext());
                    if (response.ErrorCode != ErrorCode.Success)
                    {
                        LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                        throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                    }

                    CheckForSystemWarnings(response);

                    if (pageContext != null)
                    {
                        // A missing total count is reported as 0. ApparentPageSize is the number
                        // of entities actually returned, for example 7 when only 7 came back for a
                        // requested page size of 25.
                        pageContext.TotalResultCount = response.TotalCount.HasValue ? response.TotalCount.Value : 0;
                        pageContext.ApparentPageSize = response.CustomEntities.Count;
                        pageContext.HasNextPage = response.HasNextPage;
                    }

                    IList<CustomEntity> customEntityList = new List<CustomEntity>();
                    
                    // One builder instance converts every entity in the response.
                    CustomEntityBuilder customEntityBuilder = CurrentConnection.BuilderFactory.GetCustomEntityBuilder();
                    foreach (ZalsaRen.InterAction.API.Transport.Objects.CustomEntityData customEntityData in response.CustomEntities)
                    {
                        customEntityList.Add(customEntityBuilder.BuildDomainObject(customEntityData));
                    }

                    // Definitions and field definitions are indexed by parsed id so each entity
                    // can look up its own; ToDictionary throws ArgumentException if the response
                    // repeats an id.
                    var defDictionary = response.CustomEntityDefinition.ToDictionary<ZalsaRen.InterAction.API.Transport.Objects.CustomEntityDefinitionData, DomainId>(obj => DomainId.Parse(obj.Id));
                    var fieldDefDictionary = response.CustomEntityFieldDefinition.ToDictionary<ZalsaRen.InterAction.API.Transport.Objects.CustomEntityFieldDefinitionData, DomainId>(obj => DomainId.Parse(obj.Id));

                    CustomEntityDefinitionBuilder entityDefinitionBuild;
                    CustomEntityFieldDefinitionBuilder entityFieldDefinitionBuild;

                    foreach (CustomEntity ce in customEntityList)
                    {

                        //--> Definitions
                        if (defDictionary.ContainsKey(ce.Definition.Id))
                        {
                            // An entity whose definition id is absent from the response keeps the
                            // definition object the entity builder gave it.
                            entityDefinitionBuild = new CustomEntityDefinitionBuilder();
                            ce.Definition = entityDefinitionBuild.BuildDomainObject(defDictionary[ce.Definition.Id]);
                        }

                        // Each field's definition is replaced in the same way, and
                        // PopulateAttribute runs only for fields whose definition was found, once
                        // the full definition is in place.
                        foreach (CustomEntityField field in ce.FieldList)
                        {
                            if (fieldDefDictionary.ContainsKey(field.Definition.Id))
                            {
                                entityFieldDefinitionBuild = new CustomEntityFieldDefinitionBuilder();
                                field.Definition = entityFieldDefinitionBuild.BuildDomainObject(fieldDefDictionary[field.Definition.Id]);
                                field.PopulateAttribute();
                            }
                        }

                        // Fields is keyed by the FieldIdentifier read from each field's definition
                        // at this point, so it depends on the replacement above. Fields with
                        // identifiers A and B give Fields["A"] and Fields["B"]; two fields sharing
                        // an identifier make ToDictionary throw.
                        ce.Fields = ce.FieldList.ToDictionary<CustomEntityField, string>(obj => obj.Definition.FieldIdentifier);
                        // FieldList is emptied and set to null once Fields is built, so code
                        // working with entities from this search must read Fields, not FieldList.
                        ce.FieldList.Clear();
                        ce.FieldList = null;
                                                
                        //--> Custom Entity Sub Object
                        ce.CustomEntitySubObjects = new Dictionary<CustomEntity.CustomEntitySubObject, List<DomainObject>>();
                        // Both sub-object lists always exist, even when empty because the response
                        // has no projects or contacts, so either key can be indexed without a
                        // check.
                        ce.CustomEntitySubObjects.Add(CustomEntity.CustomEntitySubObject.Project, new List<DomainObject>());
                        ce.CustomEntitySubObjects.Add(CustomEntity.CustomEntitySubObject.Contact, new List<DomainObject>());
                        
                        //Projects
                        if (response.Projects != null)
                        {
                            // These builders are fetched again for each entity.
                            RawProjectBuilder projectBuilder = CurrentConnection.BuilderFactory.GetRawProjectBuilder();
                            MatterBuilder matterBuilder = CurrentConnection.BuilderFactory.GetMatterBuilder();
                            EngagementBuilder engagementBuilder = CurrentConnection.BuilderFactory.GetEngagementBuilder();
                            OpportunityBuilder opportunityBuilder = CurrentConnection.BuilderFactory.GetOpportunityBuilder();
                            AccountPlanBuilder accountPlanBuilder = CurrentConnection.BuilderFactory.GetAccountPlanBuilder();

                            // Every project in the response goes into this entity's list; the loop
                            // does not filter by entity, so with two entities and three projects,
                            // each entity receives all three.
                            foreach (ZalsaRen.InterAction.API.Transport.Objects.ProjectData projectData in response.Projects)
                            {
                                Project domainObject = null;
                                RawProject rawProject = projectBuilder.BuildDomainObject(projectData);
                                // The module id string picks the project type: Matters,
                                // Engagements, Opportunities or StrategicAccountManagement, each
                                // built from the raw project through matterBuilder's generic
                                // overload. Any other module id leaves domainObject null, and that
                                // project is skipped.
                                if (projectData.ModuleId == InterActionConstants.ProjectModuleId.Matters.ToString())
                                {
                                    domainObject = matterBuilder.BuildDomainObject<Matter>(rawProject);
                                }
                                else if (projectData.ModuleId == InterActionConstants.ProjectModuleId.Engagements.ToString())
                                {
                                    domainObject = matterBuilder.BuildDomainObject<Engagement>(rawProject);
                                }
                                else if (projectData.ModuleId == InterActionConstants.ProjectModuleId.Opportunities.ToString())
                                {
                                    domainObject = matterBuilder.BuildDomainObject<Opportunity>(rawProject);
                                }
                                else if (projectData.ModuleId == InterActionConstants.ProjectModuleId.StrategicAccountManagement.ToString())
                                {
                                    domainObject = matterBuilder.BuildDomainObject<ZalsaRen.InterAction.API.DotNet.Domain.Projects.AccountPlans.AccountPlan>(rawProject);
                                }

                                if (domainObject != null)
                                {
                                    // Fill data for embedded objects.
                                    PrepareDomainObject<Project>(domainObject);

                                    // Only recognised project types are prepared and added.
                                    ce.CustomEntitySubObjects[CustomEntity.CustomEntitySubObject.Project].Add(domainObject);
                                }

                            }
                        }

                        //Contacts
                        if (response.Contacts != null)
                        {
                            PersonBuilder personBuilder = CurrentConnection.BuilderFactory.GetPersonBuilder();
                            CompanyBuilder companyBuilder = CurrentConnection.BuilderFactory.GetCompanyBuilder();

                            // As with projects, every contact in the response is attached to every
                            // entity.
                            foreach (ZalsaRen.InterAction.API.Transport.Objects.ContactData contactData in response.Contacts)
                            {
                                Contact contact = null;
                                // The contact entity type string selects Person or Company; any
                                // other value leaves contact null, and the contact is dropped.
                                if (contactData.ContactEntityType == ZalsaRen.InterAction.API.Common.Enumeration.Data.ContactEntityTypeIndicator.Person.ToString())
                                {
                                    contact = personBuilder.BuildDomainObject(contactData);
                                }
                                else if (contactData.ContactEntityType == ZalsaRen.InterAction.API.Common.Enumeration.Data.ContactEntityTypeIndicator.Company.ToString())
                                {
                                    contact = companyBuilder.BuildDomainObject(contactData);
                                }

                                if (contact != null)
                                {
                                    PrepareDomainObject<Contact>(contact);
                                    ce.CustomEntitySubObjects[CustomEntity.CustomEntitySubObject.Contact].Add(contact);
                                }

                            }
                        }

                    }


                    // Set only after every entity has been assembled.
                    foundCustomEntities = customEntityList;
                }
                catch (System.ServiceModel.FaultException e)
                {
                    HandleException(e);
                    // Unlike Add and Update, the exception is rethrown with throw; after
                    // HandleException, keeping its original stack, so transport failures reach the
                    // caller.
                    throw;
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    HandleException(e);
                    throw;
                }
                catch (System.ServiceModel.CommunicationException e)
                {
                    HandleException(e);
                    throw;
                }
            });
            return foundCustomEntities;
        }

        /// <summary>
        /// Returns the definition whose EntityIdentifier equals the argument, or null if the search
        /// yields none. The nested search is timed again under its own name within this call.
        /// </summary>
        public CustomEntityDefinition GetCustomEntityDefinition(string entityIdentifier)
        {
            CustomEntityDefinition definition = null;
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "CustomEntityManager.GetCustomEntityDefinition(string)", delegate
            {
                // Default return options are used for the lookup.
                CustomEntityDefinitionSearchCriteria searchCritiria = new CustomEntityDefinitionSearchCriteria(entityIdentifier);
                CustomEntityDefinitionReturnOptions returnOptions = new CustomEntityDefinitionReturnOptions();
                IDictionary<string, CustomEntityDefinition > definitions = FindCustomEntityDefinitions(searchCritiria, returnOptions);

                // The result is keyed by EntityIdentifier, so this exact-key lookup also ignores
                // any other definitions the search returned.
                if (definitions.ContainsKey(entityIdentifier))
                {
                    definition = definitions[entityIdentifier];
                }
                else
                {
                    definition = null;
                }
            });
            return definition;
        }

        /// <summary>
        /// Returns definitions keyed by EntityIdentifier. Both arguments are used directly to build
        /// the transport query, so both must be non-null.
        /// </summary>
        public IDictionary<string, CustomEntityDefinition> FindCustomEntityDefinitions(CustomEntityDefinitionSearchCriteria searchCriteria, CustomEntityDefinitionReturnOptions returnOptions)
        {
            IDictionary<string, CustomEntityDefinition> returnVal = null;
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "CustomEntityManager.FindCustomEntityDefinitions(CustomEntityDefinitionSearchCriteria, CustomEntityDefinitionReturnOptions)", delegate
            {
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                // There is no try/catch on this path, so transport exceptions from the proxy reach
                // the caller unchanged.
                FindCustomEntityDefinitionsResponse response = proxy.FindCustomEntityDefinitions(CurrentConnection, searchCriteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                IList<CustomEntityDefinition> customEntityDefinitions = new List<CustomEntityDefinition>();
                
                CustomEntityDefinitionBuilder defBuilder = CurrentConnection.BuilderFactory.GetCustomEntityDefintionBuilder();
                foreach (ZalsaRen.InterAction.API.Transport.Objects.CustomEntityDefinitionData dataObj in response.CustomEntityDefinitions)
                {
                    customEntityDefinitions.Add(defBuilder.BuildDomainObject(dataObj));
                }
                // Two definitions with the same EntityIdentifier make ToDictionary throw
                // ArgumentException.
                returnVal = customEntityDefinitions.ToDictionary<CustomEntityDefinition, string>(obj => obj.EntityIdentifier);
            });
            return returnVal;
        }

        /// <summary>
        /// Works like FindCustomEntityDefinitions but for field definitions, keyed by
        /// FieldIdentifier. A null returnOptions is replaced with default options, but
        /// searchCriteria is required.
        /// </summary>
        public IDictionary<string, CustomEntityFieldDefinition> FindCustomEntityFieldDefinitions(CustomEntityFieldDefinitionSearchCriteria searchCriteria, CustomEntityFieldDefinitionReturnOptions returnOptions)
        {
            IDictionary<string, CustomEntityFieldDefinition> returnVal = null;
            PerformanceMeasure.PerformanceMeasure.ExecuteAndAggregate(Layer.ClientApi, "CustomEntityManager.FindCustomEntityFieldDefinitions(CustomEntityFieldDefinitionSearchCriteria, CustomEntityFieldDefinitionReturnOptions)", delegate
            {
                if (returnOptions== null) {
                    returnOptions = new CustomEntityFieldDefinitionReturnOptions();
                }
                CRMProxy proxy = new CRMProxy(Connection.RESTAPIUrl);
                FindCustomEntityFieldDefinitionsResponse response = proxy.FindCustomEntityFieldDefinitions(CurrentConnection, searchCriteria.BuildTransportQueryFields(), returnOptions.BuildTransportReturnFields());
                if (response.ErrorCode != ErrorCode.Success)
                {
                    LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), response);
                    throw new DotNetAPIException(response.ErrorCode, response.ErrorText);
                }

                CheckForSystemWarnings(response);

                IList<CustomEntityFieldDefinition> customEntityFieldDefinitions = new List<CustomEntityFieldDefinition>();

                CustomEntityFieldDefinitionBuilder defBuilder = CurrentConnection.BuilderFactory.GetCustomEntityFieldDefintionBuilder();
                foreach (ZalsaRen.InterAction.API.Transport.Objects.CustomEntityFieldDefinitionData dataObj in response.CustomEntityFieldDefinitions)
                {
                    customEntityFieldDefinitions.Add(defBuilder.BuildDomainObject(dataObj));
                }
                // Two field definitions with the same FieldIdentifier make ToDictionary throw
                // ArgumentException.
                returnVal = customEntityFieldDefinitions.ToDictionary<CustomEntityFieldDefinition, string>(obj => obj.FieldIdentifier);
            });
            return returnVal;
        }
    }
}
