<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZalsaRen.InterAction.API.WebServer.SystemStatus" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title><%= pageTitleText %></title>
</head>
<body>
    <h1><%= companyNameText %></h1>
    <h2><%= pageTitleText %></h2>
    <table>
        <%= Config(databaseServerLabel, databaseServerText) %>
        <%= Config(databaseNameLabel, databaseNameText) %>
        <%= Config(databasePortLabel, databasePortText) %>
        <%= Config(coreAPIVersionLabel, coreAPIVersionText) %>
        <%= Config(runningAsLabel, runningAsText) %>
        <%= Config(targetPlatformAsLabel, targetPlatformAsText) %>
        <%= Config("Server user:", serverUserText) %>
        <%= Config("Language:", ietfLanguageText) %>
        <%= Config("Month/day pattern:", monthDayPatternText) %>
        <%= Config("Short date pattern:", shortDatePatternText) %>
        <%= Config("Short time pattern:", shortTimePatternText) %>
        <%= Config("Time separator:", timeSeparatorText) %>
        <%= Config("Current date and time:", currentDateTimeText) %>
        <%= Config("Trusted domains:", trustedDomains) %>
        <%= Config("Authentication method:", authenticationMethod) %>
        <%= Config("HMAC key set:", hmacKeySet) %>
        <%= Config("Public encryption key set:", hmacPublicEncryptionKeySet) %>
        <%= Config("Private encryption key set:", hmacPrivateEncryptionKeySet) %>
        <%= Config("WCF service status:", wcfServiceStatus) %>
        <%= Config("Logging IP address:", loggingIPAddress) %>
        <%= Config("App server status:", appServerStatus) %>
        <%= appServerDetails %>
    </table>
</body>
</html>
