using System.Text;

using Interface.Foundation.Common.VersionSpecificStartupOperations;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.ServiceImpl.VersionSpecificStartupOperations
{
	public class ServerAPIDisplayMessageBehavior : ServerAPIBehavior
	{
		/// <summary>
		/// Marks the logged message as startup-operation text so that readers do not mistake it for
		/// a Server API request.
		/// </summary>
		private const string VssoMessageHeader = "Server API Version Specific Startup Operation Message: ";

		public ServerAPIDisplayMessageBehavior(IVersionSpecificStartupOperation operation)
			: base(operation)
		{
		}

		public override void Execute()
		{
			StringBuilder sb = new StringBuilder();

			// append the header as to not confuse the user that Server API is invoking/requesting anything.
			sb.Append(VssoMessageHeader);

			// append the message that will be displayed in a message box to the user.
			sb.Append(Operation.OperationData1);

			// The message is logged at Error level whatever its content, so it is always recorded.
			LogEntryModel logEntry = new LogEntryModel
				{ 
					Level = LogLevel.Error,
					Action = LogAction.ExceptionOccured,
					ApplicationId = InterActionConstants.ApplicationId.RESTAPI,
					LogMessage = sb.ToString()
				};
			Logger.LogMessage(logEntry);

			// Get the mail settings from the application default DB. 
			Core.CoreMailHelper.MailSettingsFactory mailFactory = new Core.CoreMailHelper.MailSettingsFactory(Request);

			string apiAppDefaultNotification = Request.Directors.ApplicationDefaultDirector.GetApplicationDefault(InterActionConstants.ApplicationDefaultId.APINotificationEnabled).Value;
			
			// If the API notification is set to send notifications to a set of emails in the application default then send to those emails.
			if (string.IsNullOrEmpty(apiAppDefaultNotification) == false && bool.Parse(apiAppDefaultNotification) == true)
			{
				var mailSettings = mailFactory.GetMailSettings();
				
				// Send email.
				SmtpVssoNotification svssoNotification = new SmtpVssoNotification(mailSettings);
				svssoNotification.SendMail(Operation.OperationData1);
			}
		}		
	}
}
