using System;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet;
using ZalsaRen.InterAction.API.DotNet.Domain.Contacts;
using ZalsaRen.InterAction.API.DotNet.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Exceptions;
using ZalsaRen.InterAction.API.DotNet.Manager.ReturnOptions;
using ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria;

namespace ApiClient
{
    /// <summary>
    /// Uses the .NET API as a program would: connects to the server named on the command line, signs
    /// in (a refusal prints one line), adds a person and prints what a search for that person returns.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("usage: ApiClient <server API url> <user> <password> <first name> <last name>");
                return 2;
            }

            Connection connection = new Connection("ApiClient", args[0]);
            try
            {
                connection.Authenticate(args[1], args[2]);
            }
            catch (DotNetAPIException e)
            {
                Console.WriteLine("sign-in refused: {0} (error {1})", e.Message, e.ErrorCode);
                return 1;
            }
            Console.WriteLine("signed in as {0} ({1})", connection.UserName, connection.UserId);

            Person person = new Person { FirstName = args[3], LastName = args[4] };
            Console.WriteLine("added contact {0}", connection.Contacts.AddContact(person, UserFirmScopeIndicator.Firm));

            ContactSearchCriteria criteria = new ContactSearchCriteria { FirstName = args[3], LastName = args[4] };
            foreach (Contact contact in connection.Contacts.FindContacts(criteria, new PageContext(PagingMode.StandardPaging)))
            {
                Console.WriteLine("found {0}: {1}", contact.Id, contact.DisplayName);
            }

            connection.CloseSession();
            return 0;
        }
    }
}
