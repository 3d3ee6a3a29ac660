using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Authentication;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Define.Xively
{
    public enum Method
    {
        GET,
        POST,
        PUT,
        DELETE
    };


    //*******************************Classes used to create Api objects *****************************************
   
    /// <summary>
    /// A class for accessing the Xively Platform Apis.
    /// (Documentation avaialbe at: https://developer.xively.com/docs/api/swagger)
    /// </summary>
    public class XivelyAPI
    {
        //Constant endpoints for each api
        // The three base addresses come from the appSettings of the same names when they are set
        // (e.g. a local stand-in), else the Xively hosts.
        private static readonly String idPath = Setting("XivelyIdPath", "https://id.xively.com/api/v1/");
        private const String loginEndpoint = "auth/login-user";
        private const String createUserEndpoint = "auth/create-user";
        private const String applicationsEndpoint = "applications";

        private static readonly String blueprintPath = Setting("XivelyBlueprintPath", "https://blueprint.xively.com/api/v1/");
        private const String deviceEndpoint = "devices";
        private const String deviceCustomFieldEndpoint = "devices/custom-fields";
        private const String deviceTemplatesEndpoint = "devices/templates";
        private const String deviceTemplatesCustomFieldEndpoint = "devices/templates/custom-fields";
        private const String deviceTemplatesChannelsEndpoint = "channels/templates";
        private const String orgEndpoint = "organizations";
        private const String orgTemplatesEndpoint = "organizations/templates";
        private const String associationEndpoint = "association";
        private const String createAssociationCodeEndpoint = "association/create-association-code";
        private const String associateUsingCodeEndpoint = "association/start-association-with-code";
        private const String endUsersEndpoint = "end-users";
        private const String endUsersTemplatesEndpoint = "end-users/templates";
        private const String mqttCredentialsEndpoint = "access/mqtt-credentials";

        //Constant endpoints for each api
        private static readonly String timeSeriesPath = Setting("XivelyTimeSeriesPath", "https://timeseries.xively.com:443/api/v4/");
        private const String timeSeriesEndpoint = "data";

        //Account info needed for login
        private const String appToken = "";
        private const String appId = "";
        private const String organizationId = "";

        //Storage for login info and access token used by Platform APIS.


        //Provide accessor to see if we are logged in.
        public Boolean loggedIn { get { return _loggedIn; } }
        private String accountId = "";
        private String email = "";
        private String pass = "";
        private Boolean _loggedIn = false;
        private String accessToken = "";

        //Helper Variables
        private JsonReader jsonReader = new JsonReader();

        //Initialize the api
        public XivelyAPI()
        {
        }

        private static String Setting(String key, String defaultPath)
        {
            String path = System.Configuration.ConfigurationManager.AppSettings[key];
            return String.IsNullOrEmpty(path) ? defaultPath : path;
        }


        //Helper function to login dependent upon the stored variables
        private Boolean Login()
        {
            // The parameterless login can only succeed after a successful three-argument Login has
            // stored credentials. Until then, every API method here returns false or null without
            // sending a request.
            if (accountId == "" || email == "" || pass == "")  //if we have no stored login credentials
            {
                return false;
            }

            return Login(accountId, email, pass);    
        }

        /// <summary>
        /// Called to obtain an access token for the Xively Platform APIS.
        /// Can be used to log into an account with a custom login
        /// Note: This function does not need to be called before accessing Xively apis because other functions call it as needed
        /// </summary>
        /// <param name="accountId">Id of the account to access</param>
        /// <param name="email">Login email for account</param>
        /// <param name="pass">Login password for account</param>
        public Boolean Login(String accountId, String email, String pass)
        {
            //If we are alread logged in
            if (_loggedIn == true)
            {
                return true;
            }

            //create a REST client
            var client = new RestClient(idPath);

            //Create a post request to the login endpoint
            var request = new RestRequest(loginEndpoint, Method.POST);
            request.AddParameter("emailAddress", email);
            request.AddParameter("password", pass);
            request.AddParameter("accountId", accountId);

            //execute the request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }
   
            //grab the value named in the jwt field
            if (jsonReader.GetValue(response, "jwt", ref accessToken) == false)
            {
                return false;
            }

            //save the login credentials for future calls
            _loggedIn = true;
            this.accountId = accountId;
            this.email = email;
            this.pass = pass;

            return true;
        }
        /// <summary>
        /// Marks this class as logged out and requires the next call to reauthenticate
        /// </summary>
        public void Logout()
        {
            // Only the flag is cleared. The stored credentials and token remain, so the next call
            // signs in again with the same credentials.
            _loggedIn = false;
        }
        
      
        
        /// <summary>
        /// GetDeviceTemplates - A function to obtain the name and id of all Device Templates in the Account
        /// RefID: Xively_API_4.1 - GetDeviceTemplatesInAccount
        /// </summary>
        /// <returns></returns>
        public DeviceTemplate[] GetDeviceTemplates()
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return null;
            }

            //Store and return result
            List<DeviceTemplate> devTemplates = new List<DeviceTemplate>();

            //Create a RESTful request to obtain a listing of all device templates in account			
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all device templates in account
            RestRequest request = new RestRequest(deviceTemplatesEndpoint, Method.GET);
            request.AddParameter("accountId", accountId);
            request.AddParameter("meta", "true");
            request.AddParameter("results", "true");
            request.AddParameter("pageSize", 1000);
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return null;
            }

            //Read back the JSon formatted deviceTemplates
            var json = JObject.Parse(response);
            // The response must contain deviceTemplates.results as an array. Otherwise this throws
            // or the cast fails. Only one page of up to 1000 templates is requested.
            var templates = json["deviceTemplates"]["results"];
            var templateArr = (JArray)templates;
            foreach (var template in templateArr)
            {
                
                //grab the name
                var name = template["name"].ToString();
                
                //grab the id
                var id = template["id"].ToString();
                
                //Store the values
                devTemplates.Add(new DeviceTemplate(name, id));
            }

            return devTemplates.ToArray();
        }


        /// <summary>
        /// GetDevicesInAccount - A function to obtain a listing of all Devices in an account
        /// RefID: Xively_API_4.1 - GetDevicesInAccountPaginationFunctions
        /// </summary>
        /// <returns></returns>
        public EndDevice[] GetDevices()
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return null;
            }

            //Store and return result
            List<EndDevice> devices = new List<EndDevice>();


            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(deviceEndpoint, Method.GET);
            request.AddParameter("accountId", accountId);
            request.AddParameter("results", "true");
            // Only the first page of up to 1000 devices is read, and no further pages are fetched.
            request.AddParameter("pageSize", 1000);
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return null;
            }

            //Read back the JSon formatted devices
            var json = JObject.Parse(response);
            // The devices.results array is required, and each entry needs serialNumber, id,
            // deviceTemplateId, created and version, or ToString throws on null.
            var jsonDevices = json["devices"]["results"];
            var devicesArr = (JArray)jsonDevices;
            foreach (var device in devicesArr)
            {
                                
                //grab the endpoint
                var endpoint = device["serialNumber"].ToString();

                //grab the id
                var id = device["id"].ToString();

                //grab the device template id
                var deviceTemplateId = device["deviceTemplateId"].ToString();

                //grab the creation date
                var created = device["created"].ToString();
                // Same conversion as in GetTimeSeries: the stored creation time is taken as UTC
                // and converted to local time for display. Parse throws on an unreadable date,
                // which aborts the whole listing.
                DateTime temp = DateTime.SpecifyKind(DateTime.Parse(created, CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal), DateTimeKind.Utc);
                DateTime convertedDate = temp.ToLocalTime();

                //grab the version
                var version = device["version"].ToString();

                //Store the values
                devices.Add(new EndDevice(endpoint, id, deviceTemplateId, convertedDate, version));
            }

            return devices.ToArray();
        }

        /// <summary>
        /// CreateDevice - A function to create a device using serial number
        /// RefID: Xively_API_6.15 - CreateDevice
        /// </summary>
        /// <param name="input">Creation Info for the provided list</param>
        /// <returns></returns>
        public Boolean CreateDevice(String deviceTemplateId, String name, String firmware, List<CustomField> customFields)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create a device
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(deviceEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);
            request.AddParameter("deviceTemplateId", deviceTemplateId);
            request.AddParameter("serialNumber", name);
            request.AddParameter("firmwareVersion", firmware);

            //Add custom fields idf they have a value
            foreach (CustomField cf in customFields)
            {
                // Fields with an empty value are left out of the request. A null value is not
                // empty, so it is still sent.
                if ((cf.value as string) != "")
                {
                    // Each custom field is sent as a top-level parameter named after the field,
                    // beside the core fields above. A custom field named, for example, "accountId"
                    // would add a second parameter with that name.
                    request.AddParameter(cf.name, cf.value);
                }
            }

            //Add the authorization header
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Update a field in a device, where valid fields are those with the source: core class and all custom fields defined in the device's template
        /// </summary>
        /// <param name="deviceId"> id of the device to be altered</param>
        /// <param name="deviceVersion">the current version of the device being altered</param>
        /// <param name="fieldName">the name of the field to be changed</param>
        /// <param name="newValue">the new value for the field</param>
        /// <returns></returns>
        public Boolean UpdateDeviceField(String deviceId, String deviceVersion, String fieldName, object newValue)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create a device
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(deviceEndpoint + "/" + deviceId, Method.PUT);
            // Only one field is changed per call. To change several fields, call this again with
            // the new version each time.
            request.AddParameter(fieldName, newValue);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);
            // The device version is sent as the etag, so the update depends on the version the
            // caller last read. A stale version can make the server reject the update.
            request.AddHeader("etag", deviceVersion);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Generates secret to be used as mqtt password for device
        /// </summary>
        /// <param name="deviceId"> id of the device</param>
        /// <returns></returns>
        public Boolean GenerateSecret(String deviceId, ref String secret)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create a device
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(mqttCredentialsEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);
            request.AddParameter("entityId", deviceId);
            request.AddParameter("entityType", "device");

            //Add the authorization header
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            var jsonResp = JObject.Parse(response);
            // The response must contain mqttCredential.secret, otherwise the indexer returns null
            // and this throws instead of returning false.
            secret = jsonResp["mqttCredential"]["secret"].ToString();

            return true;
        }        

        /// <summary>
        /// CreateDeviceCustomField - A function to create a custom field for a template
        /// RefID: Xively_API_5.6 - Create Custom Field From Device Template
        /// </summary>
        /// <param name="input">Name of the template to be add the field to, Name and info of the field</param>
        /// <returns></returns>
        public Boolean CreateDeviceCustomField(String deviceTemplateId, String name, String fieldType, String description, Boolean required, String defaultVal)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create a device
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(deviceCustomFieldEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);
            request.AddParameter("deviceTemplateId", deviceTemplateId);
            request.AddParameter("name", name);
            request.AddParameter("fieldType", fieldType);
            request.AddParameter("description", description);
            request.AddParameter("required", required);
            request.AddParameter("default", defaultVal);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CreateDeviceTemplate - A function to create a template with no custom inputs
        /// RefID: Xively_API_5.2 - Create Device Template
        /// </summary>
        /// <param name="input">Info relating to the input to be created</param>
        /// <returns></returns>
       
        public Boolean CreateDeviceTemplate(String name, ref String templateId)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create account
            RestClient client = new RestClient(blueprintPath);

            // Create the JSon object for the POST request
            var request = new RestRequest(deviceTemplatesEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);

            //add the name
            request.AddParameter("name", name); //name must be UPPER case for some reason

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            //get the template Id of created template
            var json = JObject.Parse(response);
            // A response without deviceTemplate.id throws here even though the template may
            // already exist on the server.
            templateId = json["deviceTemplate"]["id"].ToString();

            return true;
        }
        

        
        
        /// <summary>
        /// CreateDeviceTemplateCustomField - A function to create a custom field for an Input Template
        /// RefID: Xively_API_5.5 - Create Device Custom Field
        /// </summary>
        /// <param name="input">Name of the Template to be add the field to, Name and info of the field</param>
        /// <returns></returns>
        public Boolean CreateDeviceTemplateCustomField(String deviceTemplateId, String name, String fieldType, String description, Boolean required, String defaultVal)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create a device
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(deviceCustomFieldEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);
            request.AddParameter("deviceTemplateId", deviceTemplateId);
            request.AddParameter("name", name);
            request.AddParameter("fieldType", fieldType);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CreateChannelTemplate - A function to create a channel template for the given template
        /// RefID: Xively_API_5.11 - Create Channel Template
        /// </summary>
        /// <param name="templateId">Template to create the channel for</param>
        /// <param name="name">Name of the channel</param>
        /// <param name="isTimeSeries">a boolean of true/false for TimeSeries</param>
        /// <returns></returns>
        /// 
        public Boolean CreateChannelTemplate(String templateId, String name, Boolean isTimeSeries)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(deviceTemplatesChannelsEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);
            request.AddParameter("entityId", templateId);
            request.AddParameter("entityType", "deviceTemplate");
            request.AddParameter("name", name);
            // A time series channel keeps history, while a simple channel does not. GetTimeSeries
            // reads only the latest values.
            String persistenceType = isTimeSeries ? "timeSeries" : "simple";
            request.AddParameter("persistenceType", persistenceType);
            
            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CreateOrganisationTemplate - A function to create an organisational template with no custom inputs
        /// RefID: Xively_API_53.2 - Create Organisational Template
        /// </summary>
        /// <param name="input">Info relating to the input to be created</param>
        /// <returns></returns>
        public Boolean CreateOrganisationTemplate(String name)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create account
            RestClient client = new RestClient(blueprintPath);

            //Create the JSon object for the POST request
            var request = new RestRequest(orgTemplatesEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);

            //add the name
            request.AddParameter("name", name); //name must be UPPER case for some reason

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CreateOrganisation - A function to create an organisation with no custom inputs
        /// RefID: Xively_API_53.7 - Create Organisation
        /// </summary>
        /// <param name="orgTemplateId">Id of the organisational template for the organisation</param>
        /// <param name="name">Name of new organisation to create</param>
        /// <returns></returns>
        public Boolean CreateOrganisation(String orgTemplateId, String name)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create account
            RestClient client = new RestClient(blueprintPath);

            //Create the JSon object for the POST request
            var request = new RestRequest(orgEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);
            request.AddParameter("organizationTemplateId", orgTemplateId);

            //add the name
            request.AddParameter("name", name); //name must be UPPER case for some reason

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }
       
        /// <summary>
        /// GetEndUsers - A function to obtain a listing of all End Users in an account
        /// RefID:Xively_API_54.1 - Get EndUsers
        /// </summary>
        /// <returns></returns>
        public EndUser[] GetEndUsers()
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return null;
            }

            //Store and return result
            List<EndUser> endUsers = new List<EndUser>();

            //Create a RESTful request to obtain a listing of all device templates in account
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all end users
            RestRequest request = new RestRequest(endUsersEndpoint, Method.GET);
            request.AddParameter("accountId", accountId);
            // No pageSize is sent here, so only the server's default page is returned.
            request.AddParameter("results", "true");
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return null;
            }

            //Read back the JSon formatted deviceTemplates
            var json = JObject.Parse(response);
            var eUsers = json["endUsers"]["results"];
            var eUserArr = (JArray)eUsers;
            foreach (var user in eUserArr)
            {
                
                //grab the email
                var email = user["emailAddress"] == null ? "" : user["emailAddress"].ToString();

                //grab the endpoint
                var endpoint = user["serialNumber"] == null ? "" : user["serialNumber"].ToString();

                //grab the id
                var id = user["id"].ToString();

                //grab the end user template id
                var eUserTempId = user["endUserTemplateId"].ToString();

                //grab the organization id
                var organizationId = user["organizationId"].ToString();

                //Store the values
                endUsers.Add(new EndUser(email, endpoint, id, eUserTempId, organizationId));
            }

            return endUsers.ToArray();
        }

        /// <summary>
        /// GetEndUserTemplates - A function to obtain the name and id of all end user Templates in an account
        /// RefID: Xively_API_55.1 - Get End User Templates
        /// </summary>
        /// <returns></returns>
        public EndUserTemplate[] GetEndUserTemplates()
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return null;
            }

            //Store and return result
            List<EndUserTemplate> endUserTemplates = new List<EndUserTemplate>();

            //Create a RESTful request to obtain a listing of all end user templates in account
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all device templates in account
            RestRequest request = new RestRequest(endUsersTemplatesEndpoint, Method.GET);
            request.AddParameter("accountId", accountId);
            request.AddParameter("meta", "true");
            // No pageSize is sent, so only the server's default page of templates is read.
            request.AddParameter("results", "true");
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return null;
            }

            //Read back the JSon formatted deviceTemplates
            var json = JObject.Parse(response);
            var templates = json["endUserTemplates"]["results"];
            var templateArr = (JArray)templates;
            foreach (var template in templateArr)
            {
                
                //grab the name
                var name = template["name"].ToString();
                      
                //grab the id
                var id = template["id"].ToString();

                //Store the values
                endUserTemplates.Add(new EndUserTemplate(name, id));
            }

            return endUserTemplates.ToArray();
        }

        /// <summary>
        /// CreateEndUser - A function to create an end user
        /// RefID: Xively_API_54.7 - Create End User
        /// </summary>
        /// <param name="subOrgId">Id of the sub org to make the user under</param>
        /// <param name="endUserTemplateId">Id of the Template of the user</param>
        /// <param name="email">E-mail address of the user</param>
        /// <param name="pass">Password of user</param>
        /// <returns></returns>
        public Boolean CreateEndUser(String subOrgId, String endUserTemplateId, String email, String pass)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to obtain a listing of all End User Blueprints in account of the provided template
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all End users in account of the provided template
            RestRequest request = new RestRequest(endUsersEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);
            request.AddParameter("organizationId", subOrgId);
            request.AddParameter("endUserTemplateId", endUserTemplateId);
            // Asks the service to create an identity login with this email and password together
            // with the end user record.
            request.AddParameter("createIdmUser", true);
            request.AddParameter("idmUserEmail", email);
            request.AddParameter("idmUserPassword", pass);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// CreateEndUserTemplate - A function to create a template with no custom inputs
        /// RefID: Xively_API_55.2
        /// </summary>
        /// <param name="input">Info relating to the input to be created</param>
        /// <returns></returns>
        public Boolean CreateEndUserTemplate(String name)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create account
            RestClient client = new RestClient(blueprintPath);

            // Create the JSon object for the POST request
            var request = new RestRequest(endUsersTemplatesEndpoint, Method.POST);
            request.AddParameter("accountId", accountId);

            //add the name
            request.AddParameter("name", name); //name must be UPPER case for some reason

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }
               
        /// <summary>
        /// CreateUserIdentity - A function to create a new user identity
        /// </summary>
        /// <param name="email">student id number</param>
        /// <param name="name">Name of the student</param>
        /// <param name="password">Password of the student, should be generated automatically</param>
        /// <returns></returns>
        public Boolean CreateUserIdentity(String email, String name, String password, ref String error)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create account using credentials
            RestClient client = new RestClient(idPath);

            //create login post
            var request = new RestRequest(createUserEndpoint, Method.POST); //post login request to identity
            request.AddParameter("accountId", accountId);
            request.AddParameter("emailAddress", email);
            request.AddParameter("password", password);
            request.AddParameter("name", name);
            // appId is sent as it is defined in the class constants.
            request.AddParameter("applicationId", appId);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);
            // The application token goes in its own header next to the bearer token. The identity
            // service needs both for create-user.
            request.AddHeader("AccessToken", appToken);


            //Execute the request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }
        

        
        /// <summary>
        /// CreateApplication - A function to create an application
        /// </summary>
        /// <param name="name">Name of the application</param>
        /// <returns></returns>
        public Boolean CreateApplication(String name)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //create account using credentials
            RestClient client = new RestClient(idPath);

            //create login post
            var request = new RestRequest(applicationsEndpoint, Method.POST); //post login request to identity
            request.AddParameter("accountId", accountId);
            request.AddParameter("name", name);

            //Set default permissions
            var appPermissions = new AppPermissions();
            appPermissions.canValidateXivelyJwts = true;
            appPermissions.canCreateUsers = true;
            appPermissions.canResetPasswords = true;
            appPermissions.canDeleteUsers = true;
            // The permissions object is passed as one parameter, and its encoding depends on how
            // RestRequest serialises objects.
            request.AddParameter("permissions", appPermissions);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// getAssociationCode - A function to obtain an association code for a device
        /// RefID: Xively_API_7.16 - GetAssociationCode
        /// </summary>
        /// <param name="input">Id of the Device as Serial number to get associated Code for</param>
        /// <returns></returns>
        public Boolean GetAssociationCode(String devId, ref String associationCode)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create a device
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(createAssociationCodeEndpoint, Method.POST);
            request.AddParameter("deviceId", devId);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }

            //Read back the association code
            var json = JObject.Parse(response);
            // A missing associationCode property makes this throw rather than return false.
            associationCode = json["associationCode"].ToString();

            return true;
        }

        /// <summary>
        /// Hand the harvesters association codes to users
        /// </summary>
        /// <param name="code">association code must last for 10 minutes</param>
        /// <param name="organizationId">Id of the organisation to associate with</param>
        public Boolean AssociateUsingCode(String code, String organizationId)
        {
            //Make sure we are logged in
            if (Login() == false)
            {
                return false;
            }

            //Create a RESTful request to create account
            RestClient client = new RestClient(blueprintPath);

            //Create a RESTful request to obtain a listing of all devices in account of the provided template
            RestRequest request = new RestRequest(associateUsingCodeEndpoint, Method.POST);
            request.AddParameter("associationCode", code);
            request.AddParameter("organizationId", organizationId);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return false;
            }
           
            return true;
        }

        

        

        /// <summary>
        /// GetTimeSeries - A function obtain a devices latest values for all time series channels
        /// RefID: Xively_API_1.1 - GetAllChannelValues
        /// </summary>
        /// <param name="devId">Id of the device</param>
        /// <param name="username">Login email of the user</param>
        /// <param name="password">Login password of the user</param>
        /// <returns></returns>
        public List<TimeSeries> GetTimeSeries(String devId, String username, String password)
        {
            //Login using the credentials of the user
            if (Login(accountId, username, password) == false)
            {
                return null;
            }

            //create the category
            var category = "inputs";
            // The time series key is built from the account and device ids, so accountId must
            // already hold the account of the signed-in user. The three-argument Login call above
            // stores the accountId it receives, so this method relies on a previous login having
            // set accountId.
            var category_path = "xi/blue/v1/" + accountId + "/d/" + devId + "/" + category;

            //Create a Timeseries RESTful request
            RestClient client = new RestClient(timeSeriesPath);
            // The path becomes data/xi/blue/v1/{accountId}/d/{devId}/inputs/latest.
            RestRequest request = new RestRequest("data/" + category_path + "/latest", Method.GET);

            //Add the headers
            request.AddHeader("authorization", "Bearer " + accessToken);

            //add a large the page size
            request.AddParameter("pageSize", 100);

            //Execute the RESTful Request
            String response = "";
            if (client.Execute(request, ref response) == false)
            {
                return null;
            }


            var tsResults = new List<TimeSeries>();

            //Read back the number of results
            var jsonResponse = JObject.Parse(response);
            var tSeries = jsonResponse["result"];
            var tsArray = (JArray)tSeries;
            
            foreach (var val in tsArray)
            {
                var time = val["time"].ToString();
                // The timestamp is read as UTC, honouring any offset the text carries, and is then
                // shown in local time. Parse follows the current culture and throws on text it
                // cannot read.
                DateTime temp = DateTime.SpecifyKind(DateTime.Parse(time, CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal), DateTimeKind.Utc);
                DateTime convertedDate = temp.ToLocalTime();

                var selector = val["category"].ToString();
                var splitSelectors = selector.Split('/');
                // Keeps only the last path segment of the channel's category and strips the first
                // category.Length characters from it. For example,
                // "xi/blue/v1/acc/d/dev/inputstemp" gives "inputstemp", then "temp" once the 6
                // characters of "inputs" are removed. Remove throws if the last segment is shorter
                // than category.
                var category_name = splitSelectors[splitSelectors.Length-1].Remove(0, category.Length);

                // The value is converted from the JSON token directly, independent of the current
                // culture. A missing numericValue throws.
                decimal number = val["numericValue"].Value<decimal>();

                //Store the results
                tsResults.Add(new TimeSeries(convertedDate, category_name, number)); 
            }

            return tsResults;
        }

       

        //*******************************Private Classes*****************************************

        /// <summary>
        /// A class to represent the members of the user created app grants
        /// </summary>
        private class AppPermissions
        {
            public Boolean canValidateXivelyJwts { get; set; }
            public Boolean canCreateUsers { get; set; }
            public Boolean canResetPasswords { get; set; }
            public Boolean canDeleteUsers { get; set; }
        }



    }
    

    //*******************************Utility Classes*****************************************

    /// <summary>
    /// Methods to easily convert Json strings to objects
    /// </summary>
    public class JsonReader
    {   
        /// <summary>
        /// Scans the JSON tokens in order and returns the scalar that directly follows the first
        /// property named matchKey. It returns false when no such property exists or when its value
        /// is an object or array, because those tokens have a null Value. A matching key whose
        /// value does not qualify leaves value set to an empty string and the scan continues.
        /// </summary>
        public Boolean GetValue(String json, String matchKey, ref String value)
        {
            //Setup the parser
            var reader = new JsonTextReader(new StringReader(json));


            // Read each json object line
            while (reader.Read())
            {
                //Test for json lines with keys and values
                if (reader.Value != null)
                {
                    // Every token is written to the console while scanning, so the console log
                    // grows with the size of the response.
                    Console.WriteLine("Token: {0}", reader.TokenType);

                    //We don't want a key property
                    if(reader.TokenType == JsonToken.PropertyName)
                    {
                        //Grab the name of the key
                        var key = reader.Value.ToString();

                        //If we found a match
                        if(key == matchKey)
                        {
                            value = "";

                            //Grab the true value on the next line
                            if(reader.Read() && reader.Value != null)
                            {
                                //Make sure it is not another key
                                if(reader.TokenType != JsonToken.PropertyName)
                                {
                                    
                                    //We found the value
                                    value = reader.Value.ToString();
                                    return true;
                                }
                            }
                        }
                    }

                }
                else //if its a new dynamic object
                {
                    Console.WriteLine("Token: {0}", reader.TokenType);
                }
            }

            //We never found the match
            return false;
        }
    }
}
