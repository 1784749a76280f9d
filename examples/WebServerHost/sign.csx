// Signing aid for curl (Mono's csharp runs it): prints the x-ln-* headers of a call signed as the project's client
// side signs it (ClientBehaviorHelper, AuthHelper). SIGN="<verb> <url below the .svc, lower case>|<user>|<password>|<HMAC key>|<public key>"
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
var a = System.Environment.GetEnvironmentVariable("SIGN").Split('|');
BehaviorConstants.HmacKeyForClient = a[3];
BehaviorConstants.APIPublicKeyForClient = a[4];
var stamp = System.DateTime.Now.ToString(BehaviorConstants.UniversalDateTimeFormat);
print("-H x-ln-username:" + a[1] + " -H x-ln-authtype:InterActionLogin -H x-ln-timestamp:" + stamp + " -H x-ln-password:" + AuthHelper.EncryptForTransport(a[2]) + " -H x-ln-authentication:" + ClientBehaviorHelper.GenerateSignature(a[0], a[1], stamp));
