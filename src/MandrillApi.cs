/*
 * Sends a reward email. SendEmail stores the caller's completion handler, builds a fixed HTML body
 * and starts a coroutine that posts the recipient, subject and body as form fields to a mailer
 * endpoint. When the request finishes, the JSON reply is read into RootObject; the handler gets
 * true only for a status of success and false otherwise. Instance finds an existing component in
 * the scene, or creates one on a GameObject kept across scene loads.
 */
using UnityEngine;
using System.Collections;
using Mail.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

public class MandrillApi : MonoBehaviour
{		
		/// <summary>
		/// Shared by every pending request: when sends overlap, both replies go to the handler
		/// passed last.
		/// </summary>
		private iMandrillApi _finishMail;

        private static MandrillApi instance = null;
        public static  MandrillApi Instance 
        {
                get
                {
                        // The lookup happens once; later calls return the cached instance even if
                        // another copy is added.
                        if (instance == null)
                        {
                                instance = FindObjectOfType (typeof(MandrillApi)) as MandrillApi;
                                if (instance == null)
                                {
                                        GameObject obj  = new GameObject ();
                                        obj.name        = "MandrillApi";
                                        instance        = obj.AddComponent<MandrillApi> ();
                                        // Only an instance created here survives scene loads; one
                                        // found in the scene keeps its own lifetime.
                                        DontDestroyOnLoad (obj);
                                }
                        }
                        return instance;
                }
        }
       
        // Enviar Email.
        public void SendEmail (string sTo, iMandrillApi finish)
        {
				_finishMail = finish;

                string sEmailBody = string.Format (@"<html lang=""en"" xmlns=""http://www.w3.org/1999/xhtml"">
                                    <head>
                                    <meta charset=""utf-8"" />
                                    <title></title>
                                    </head>
                                    <body>
                                    <table width=""100%"" style=""font-family: Arial; color:#aa3dbd; font-size: 23px;"">
                                    <tr>
                                    <td align=""center"">
                                    <img src=""http://media.example/img/header.png"" width=""600px"" height=""244px""/>
                                    </td>
                                    </tr>
                                    <tr>
                                    <td align=""center"">
                                    <p>A realidade também pode ser mágica.</p>
                                    <p style=""font-size: 37px;""><strong>Parabéns!</strong></p>  
                                    <p>Você ajudou a princesa Alexa a recuperar<br/>os poderes mágicos.<br/>Agora <strong><a href=""http://media.example/img/card.pdf"">clique aqui</a> para imprimir o card</strong> que você conquistou<br />e <strong>use o aplicativo </strong>de <strong> realidade aumentada<br />para ver a mágica acontecer.</strong></p>
                                    <p>E não pare de jogar.<br />Muitas aventuras e<br />cards estão esperando por você.</p>
                                    </td>
                                    </tr>
                                    <tr>
                                    <td align=""center"">
                                    <img src=""http://media.example/img/footer.png"" width=""600px"" height=""133px""/>
                                    </td>
                                    </tr>
                                    </table>
                                    </body>
                                    </html>");

                // The coroutine runs on this component, so destroying the component stops the
                // request's handling.
                this.StartCoroutine(this.Call(sTo, "Barbie Portal Secreto - Card Mágico", sEmailBody));
        }
           
        private IEnumerator Call (string to, string subject, string message)
        {
            // WWWForm form-encodes the fields, which matches this content type.
            Dictionary<string,string> headers = new Dictionary<string,string> {
                { "Content-Type", "application/x-www-form-urlencoded" }
            };
		    
			WWWForm form = new WWWForm();
            form.AddField("key", "YOUR_MAILER_KEY");
			form.AddField("to_email", to);
			form.AddField("subject", subject);
			form.AddField("content", message);

            WWW objWww = new WWW ("http://mailer.example/game/email.php", form.data, headers);
            // Resumes once the request completes, whether it succeeded or failed.
            yield return objWww;
				
			try
			{
                Debug.Log ("----------------------------");
                Debug.Log (objWww.text);
                Debug.Log ("----------------------------");

                // Any failure here is caught and reported as false, whether the reply is not JSON
                // or the result is null so its status cannot be read.
                RootObject response = JsonConvert.DeserializeObject<RootObject> (objWww.text);               
                _finishMail.finishMail(response.status == "success");
			}
			catch
			{
				_finishMail.finishMail (false);
			}
			
		}
		
		/// <summary>
		/// Matches the reply's status and message fields; only status is checked.
		/// </summary>
		public class RootObject
		{
			public string status { get; set; }
			public string message { get; set; }
		}
}
