/*
 * Builds HTTP requests against a base path, sends them, and defines plain data types for results.
 * A RestRequest collects an endpoint, a method, headers and parameters, and serialises each
 * parameter value to JSON as it is added. RestClient.Execute turns those parameters into a query
 * string for GET or a JSON body for POST and PUT, then sends the request. It returns the response
 * text through a ref string and a success flag. The remaining classes hold values, mostly set once
 * through their constructors.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Define.Xively
{

	public class RestClient
	{

		private string path = "";
		private string contentType = "application/json";

		public RestClient(string path)
		{
			this.path = path;
		}


		/// <summary>
		/// Returns true only when the response status is 200, 202 or 201 and nothing throws. json
		/// is reset to empty once a response arrives, but stays untouched if the request fails
		/// before that.
		/// </summary>
		public bool Execute(RestRequest restRequest, ref string json)
		{
			try
			{
				// This is plain concatenation with no separator added, so either the path or the
				// endpoint must supply the slash.
				string url = path + restRequest.endpoint;

				// If GET add parameters to URL
				if (restRequest.method==Method.GET && restRequest.parameters!=null && restRequest.parameters.Count>0)
				{
					url += restRequest.GetParametersAsUrlArgs();
				}
			
				HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
				http.Method = restRequest.method.ToString();
				// Starting at zero gives requests without parameters an empty body; a POST or PUT
				// with parameters overwrites it below.
				http.ContentLength = 0;
				http.ContentType = contentType;

				if (restRequest.headers!=null)
				{
					foreach (var value in restRequest.headers)
					{
						http.Headers[value.key] = value.value;
					}
				}

				// Parameters on any method other than GET, POST or PUT are sent neither in the URL
				// nor in the body.
				if ((restRequest.method==Method.POST || restRequest.method==Method.PUT)
				&& restRequest.parameters!=null && restRequest.parameters.Count>0)
				{
					var postData = restRequest.GetPostData();
					// Bytes are encoded as UTF-8 to match the JSON content type.
					var data = Encoding.UTF8.GetBytes(postData);
					http.ContentLength = data.Length;
					using (Stream newStream = http.GetRequestStream())
					{
						newStream.Write(data, 0, data.Length);
					}
				}

				try
				{
					using (HttpWebResponse httpResponse = (HttpWebResponse)http.GetResponse())
					{
						json = string.Empty;

						// Any other success code, such as 204, is treated as a failure here.
						if(httpResponse.StatusCode != HttpStatusCode.OK && httpResponse.StatusCode != HttpStatusCode.Accepted && httpResponse.StatusCode != HttpStatusCode.Created) 
						{
							string message = String.Format("Request failed. Received HTTP {0}",httpResponse.StatusCode);
							// The inner catch below takes this exception, so the caller sees false
							// rather than the message.
							throw new ApplicationException(message);
						}

						using (Stream responseStream=httpResponse.GetResponseStream())
						{
							if (responseStream!=null)
							{
								using (StreamReader sr=new StreamReader(responseStream))
								{
									json = sr.ReadToEnd();
								}
							}
						}
					}
				}
				catch (Exception)
				{
					return false;
				}	
			}
			catch (Exception)
			{
					return false;
			}

			return true;
		}
	}


	public class KeyValuePair
	{
		public string key { get; private set; }
		public string value { get; private set; }

		public KeyValuePair(string key, string value)
		{
			this.key = key;
			this.value = value;
		}
	}


	public class RestRequest
	{
		public string endpoint { get; private set; }
		public Method method { get; private set; }
		public List<KeyValuePair> parameters { get; private set; }
		public List<KeyValuePair> headers { get; private set; }

		public RestRequest(string endpoint, Method method)
		{
			this.endpoint = endpoint;
			this.method  =method;
		}

		/// <summary>
		/// Stores the value as JSON text: the string abc becomes "abc" with quotes, and 5 becomes
		/// 5. The body builder inserts this text raw, while the query builder strips the quotes.
		/// </summary>
		public void AddParameter(string key, object value)
		{
			if (parameters==null)
			{
				parameters = new List<KeyValuePair>();
			}

			var valueSerialised = JsonConvert.SerializeObject(value);

			parameters.Add(new KeyValuePair(key,valueSerialised));
		}

		public void AddHeader(string key, string value)
		{
			if (headers==null)
			{
				headers = new List<KeyValuePair>();
			}

			headers.Add(new KeyValuePair(key,value));
		}

		/// <summary>
		/// parameters is null until AddParameter is called, and Execute calls this only when the
		/// list is non-empty. For example, (name,"x") and (n,5) give {"name":"x","n":5}. Keys are
		/// inserted without escaping.
		/// </summary>
		public string GetPostData()
		{
			string postData = "{";

			for (int i=0; i<parameters.Count; i++)
			{
				postData += "\"" + parameters[i].key + "\":" + parameters[i].value;
				if (i<parameters.Count-1)
				{
					postData += ",";
				}
			}

			return postData + "}";
		}


		/// <summary>
		/// For example, (name,"a b") and (n,5) give ?name=a%20b&amp;n=5. Every double quote in a
		/// value is removed, including quotes inside a string.
		/// </summary>
		public string GetParametersAsUrlArgs()
		{
			string url = "?";

			for (int i=0; i<parameters.Count; i++)
			{
				// Quotes from the JSON form are stripped and the value is URL-encoded.
				url += parameters[i].key + "=" + Uri.EscapeDataString(parameters[i].value.Replace("\"",""));

				if (i<parameters.Count-1)
				{
					url += "&";
				}
			}

			return url;
		}

	}


	/// <summary>
	/// Unlike the other data classes, this one has public setters, so its values can be filled in
	/// after construction.
	/// </summary>
	public class LoginResponse
	{
		public string csrfToken {get; set;}
		public string jwt {get; set;}
	}

	public class DeviceTemplate
	{
		public string name { get; private set; } 
		public string id { get; private set; }

		public DeviceTemplate(string name, string id)
		{
			this.name = name;
			this.id = id;
		}
	}

	public class EndDevice
	{
		public string name { get; private set; } 
		public string id { get; private set; } 
		public string templateId { get; private set; } 
		public DateTime dtCreated { get; private set; } 
		public string version { get; private set; } 

		/// <summary>
		/// Gives empty strings and DateTime.MinValue as placeholder values instead of nulls.
		/// </summary>
		public EndDevice()
		{
			name = "";
			id = "";
			templateId = "";
			dtCreated = new DateTime();
			version = "";
		}

		public EndDevice(string name, string id, string templateId, DateTime dtCreated, string version)
		{
			this.name = name;
			this.id = id;
			this.templateId = templateId;
			this.dtCreated = dtCreated;
			this.version = version;
		}
	}

	public class EndUserTemplate
	{
		public string name { get; private set; } 
		public string id { get; private set; }

		public EndUserTemplate(string name, string id)
		{
			this.name = name;
			this.id = id;
		}
	}


	public class EndUser
	{
		public string email { get; private set; }
		public string name { get; private set; } 
		public string id { get; private set; }
		public string templateId { get; private set; } 
		public string organizationId { get; private set; } 

		public EndUser(string email, string name, string id, string templateId, string organizationId)
		{
			this.email = email;
			this.name = name;
			this.id = id;
			this.templateId = templateId;
			this.organizationId = organizationId;
		}
	}


	/// <summary>
	/// One reading: a decimal value for a named channel at a given time.
	/// </summary>
	public class TimeSeries
	{
		public DateTime time { get; private set; }
		public string channel { get; private set; }
		public decimal value { get; private set; }

		public TimeSeries(DateTime time, string channel, decimal value)
		{
			this.time = time;
			this.channel = channel;
			this.value = value;
		}
	}

	public class CustomField
	{
		public string name { get; private set; } 
		/// <summary>
		/// The value is typed as object, so any type can be stored and callers must cast it.
		/// </summary>
		public object value { get; private set; }

		public CustomField(string name, object value)
		{
			this.name = name;
			this.value = value;
		}
	}
}
