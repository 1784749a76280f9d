using System.Collections.Generic;
using System.ServiceModel;
using System.Net.Sockets;
using System.Linq;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.Builders;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using Interface.Foundation.Common.PerformanceMeasure;
using ZalsaRen.InterAction.API.DotNet.Properties;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager
{
	/// <summary>
	/// Contains methods used to access ContactCategory entities held in the Contact Manager system.
	/// </summary>
	public class ContactCategoryManager : BaseManager
	{
		/// <summary>
		/// Constructor for the ContactCategoryManager.
		/// </summary>
		/// <param name="connection">object that represents a specific Connection instance for a user </param>
		public ContactCategoryManager(Connection connection) : base(connection) { }

		/// <summary>
		/// Returns a list of all the ContactCategory visible to the current user.
		/// </summary>
		/// <returns>returns a list of all contact category brief instances that exist in the Contact Managers database </returns>
		public IList<ContactCategory> FindMyContactCategories()
		{
			// Stays null if the cache call throws inside the timed block; the exception then
			// propagates to the caller.
			IList<ContactCategory> contactCategories = null;
			// The lambda runs inside the timing wrapper so the cache read is counted under this
			// label.
			PerformanceMeasure.ExecuteAndAggregate(Layer.ManagerCall, "ContactCategoryManager.FindMyContactCategories()", () =>
			{
				// Served from the connection's category cache; add, update and delete mark this
				// cache dirty.
				contactCategories = CurrentConnection.ContactCategoryCache.FindDomainObjects(CurrentConnection);
			});
            return contactCategories;
		}

		/// <summary>
		/// Returns a specific ContactCategory based on its Id.
		/// </summary>
		/// <param name="contactCategoryId"> Unique Identifier for the requested ContactCategory</param>
		/// <returns>Returns the requested ContactCategory-based on its Id</returns>
		public ContactCategory GetContactCategory(DomainId contactCategoryId)
		{
			// Captured by the lambda, because a value cannot be returned out of the timed block.
			ContactCategory contactCategory = null;			
			PerformanceMeasure.ExecuteAndAggregate(Layer.ManagerCall, "ContactCategoryManager.GetContactCategory(DomainId)", () =>
			{
				// Looked up in the cache only, with no remote call made here.
				contactCategory= CurrentConnection.ContactCategoryCache.GetById(contactCategoryId);
			});
            return contactCategory;
		}

		/// <summary>
		/// Adds a new ContactCategory into the system.
		/// </summary>
		/// <param name="contactCategory">Instance of a ContactCategoy object</param>
		/// <returns>Returns a Unique identifier for the newly created ContactCategory.</returns>
		public DomainId AddContactCategory(ContactCategory contactCategory)
		{
			// Stays null unless the server reports success and an id is parsed.
			DomainId contactCategoryId=null;

			PerformanceMeasure.ExecuteAndAggregate(Layer.ManagerCall, "ContactCategoryManager.AddContactCategory(ContactCategory)", () =>
			{
				try
				{
					// Create WCF proxy.
					CRMProxy proxyClient = new CRMProxy(Connection.RESTAPIUrl);
					// Build proxy objects.
					BuilderFactory factory = CurrentConnection.BuilderFactory;
					// The builder comes from the connection's factory, so the transport shape
					// follows that connection.
					ContactCategoryBuilder contactcategoryHelper = factory.GetContactCategoryBuilder();
					// The Id on the transport object is not used by the add call; the server
					// assigns the id returned below.
					ContactCategoryData contactCategoryData = contactcategoryHelper.BuildTransportObject(contactCategory);
					// Make WCF call.
					AddContactCategoryResponse apiResponse = proxyClient.AddContactCategory(CurrentConnection, contactCategoryData);

					// validate the call.
					if (apiResponse.ErrorCode != ErrorCode.Success)
					{
						// The name logged is the method that creates the StackFrame, which may be
						// the lambda rather than AddContactCategory.
						LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), apiResponse);
						// A failure code is turned into a typed exception, so callers never get a
						// null id on a server error.
						throw new DotNetAPIException(apiResponse.ErrorCode, apiResponse.ErrorText);
					}
					// check for warnings.
					CheckForSystemWarnings(apiResponse);

					// set the new ID.
					contactCategory.Id = DomainId.Parse(apiResponse.ContactCategoryId);

					//Refresh the contact category cache
					CurrentConnection.ContactCategoryCache.SetToDirty();

					// return the domain id
					contactCategoryId=contactCategory.Id;

				}
				catch (FaultException faultEx)
				{
					// HandleException is called and then the original exception is rethrown with
					// its stack intact.
					HandleException(faultEx);
					throw;
				}
				catch (SocketException socketEx)
				{
					// SocketException is not a CommunicationException, so it needs its own
					// handler.
					HandleException(socketEx);
					throw;
				}
				catch (CommunicationException commEx)
				{
					// This catch comes after FaultException because FaultException derives from
					// CommunicationException and would otherwise be unreachable.
					HandleException(commEx);
					throw;
				}
			});
            // The id was also written back onto the caller's object before the cache was marked
            // dirty.
            return contactCategoryId;
		}

		/// <summary>
		/// Updates an existing ContactCategory into the system with the new values that were set on the given ContactCategory object. 
		/// </summary>
		/// <param name="contactCategory">Instance of a ContactCategory object</param>
		public void UpdateContactCategory(ContactCategory contactCategory)
		{
			PerformanceMeasure.ExecuteAndAggregate(Layer.ManagerCall, "ContactCategoryManager.UpdateContactCategory(ContactCategory)", () =>
			{
			try
			{
				// Create WCF proxy.
				CRMProxy proxyClient = new CRMProxy(Connection.RESTAPIUrl);

				// Build proxy objects.
				BuilderFactory factory = CurrentConnection.BuilderFactory;
				// The Id sent in the URL is taken from the built transport object, so the category
				// must already carry its id.
				ContactCategoryBuilder contactCategoryHelper = factory.GetContactCategoryBuilder();
				ContactCategoryData contactCategoryData = contactCategoryHelper.BuildTransportObject(contactCategory);

				// Make WCF call.
				UpdateContactCategoryResponse apiResponse = proxyClient.UpdateContactCategory(CurrentConnection, contactCategoryData.Id, contactCategoryData);

				// validate the call.
				if (apiResponse.ErrorCode != ErrorCode.Success)
				{
					// Logging and throwing happen before the cache is marked dirty, so a failed
					// update leaves the cache untouched.
					LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), apiResponse);
					throw new DotNetAPIException(apiResponse.ErrorCode, apiResponse.ErrorText);
				}

				// check for warnings.
				CheckForSystemWarnings(apiResponse);

				//Refresh the ContactCategory Cache 
				CurrentConnection.ContactCategoryCache.SetToDirty();

			}
			catch (FaultException faultEx)
			{
				// Every transport failure is rethrown after handling, so a failure is never silent
				// here.
				HandleException(faultEx);
				throw;
			}
			catch (SocketException socketEx)
			{
				HandleException(socketEx);
				throw;
			}
			catch (CommunicationException commEx)
			{
				HandleException(commEx);
				throw;
			}
			});
		}

		/// <summary>
		/// Deletes an existing ContactCategory from the system.
		/// </summary>
		/// <param name="contactCategory">Instance of a ContactCategory object</param>
		public void DeleteContactCategory(ContactCategory contactCategory)
		{
			// Only contactCategory.Id is sent; a null Id fails at ToString before any call is
			// made.
			PerformanceMeasure.ExecuteAndAggregate(Layer.ManagerCall, "ContactCategoryManager.DeleteContactCategory(ContactCategory)", () =>
			{
			try
			{
				// Create WCF proxy.
				CRMProxy proxyClient = new CRMProxy(Connection.RESTAPIUrl);

				// Make WCF call.
				DeleteContactCategoryResponse apiResponse = proxyClient.DeleteContactCategory(CurrentConnection, contactCategory.Id.ToString());

				// validate the call.
				if (apiResponse.ErrorCode != ErrorCode.Success)
				{
					// The cache is marked dirty only after success, so a failed delete leaves the
					// cached list unchanged.
					LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), apiResponse);
					throw new DotNetAPIException(apiResponse.ErrorCode, apiResponse.ErrorText);
				}

				// check for warnings.
				CheckForSystemWarnings(apiResponse);

				//Refresh the ContactCategory Cache 
				CurrentConnection.ContactCategoryCache.SetToDirty();
			}
			catch (FaultException faultEx)
			{
				// Handled the same way as add and update: handle, then rethrow.
				HandleException(faultEx);
				throw;
			}
			catch (SocketException socketEx)
			{
				HandleException(socketEx);
				throw;
			}
			catch (CommunicationException commEx)
			{
				HandleException(commEx);
				throw;
			}

			});
			
		}

		/// <summary>
		/// This method is the server version of FindMyContactCategories
		/// </summary>
		internal IList<ContactCategory> FindMyContactCategoriesServer()
		{
			// Returns fresh server data without timing or the cache; used internally to fill the
			// cache.
			IList<ContactCategory> categoryList;

			try
			{
				CRMProxy proxyClient = new CRMProxy(Connection.RESTAPIUrl);


				// A null response is not checked here, unlike FindLocales.
				FindContactCategoriesResponse categoryResp = proxyClient.FindContactCategories(CurrentConnection);

				// validate the call.
				if (categoryResp.ErrorCode != ErrorCode.Success)
				{
					LogClientAPIException(GetType().ToString(), new System.Diagnostics.StackFrame().GetMethod().Name.ToString(), categoryResp);
					throw new DotNetAPIException(categoryResp.ErrorCode, categoryResp.ErrorText);
				}

				// check for warnings.
				CheckForSystemWarnings(categoryResp);

				// Each category goes through the builder and PrepareDomainObjects before it is
				// returned.
				categoryList = PopulateFromTransportList(categoryResp.ContactCategories);
			}
			catch (FaultException faultEx)
			{
				HandleException(faultEx);
				throw;
			}
			catch (SocketException socketEx)
			{
				HandleException(socketEx);
				throw;
			}
			catch (CommunicationException commEx)
			{
				HandleException(commEx);
				throw;
			}

			return categoryList;
		}

		/// <summary>
		/// Expects a non-null list; an empty list gives an empty result.
		/// </summary>
		private IList<ContactCategory> PopulateFromTransportList(List<ContactCategoryData> transportList)
		{
			List<ContactCategory> contactCategoryList = new List<ContactCategory>();

			// A single builder instance is reused for every item in the list.
			ContactCategoryBuilder builder = CurrentConnection.BuilderFactory.GetContactCategoryBuilder();
			foreach (ContactCategoryData ccdTransport in transportList)
			{
                ContactCategory contactCategory = builder.BuildDomainObject(ccdTransport);
				contactCategoryList.Add(contactCategory);
			}

			// The prepared list is returned rather than the local list, so the caller gets what
			// PrepareDomainObjects returns.
			return this.PrepareDomainObjects(contactCategoryList);
		}
	}
}
