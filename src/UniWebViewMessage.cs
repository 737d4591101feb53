using UnityEngine;
using System.Collections.Generic;

public struct UniWebViewMessage {

    public string rawMessage { get; private set; }

    public string scheme { get; private set; }

    public string path { get; private set; }

    public Dictionary<string, string> args { get; private set; }

    /// <summary>
    /// Chaining to this() sets every property to its default first; without "://" they stay null
    /// after the error is logged.
    /// </summary>
    public UniWebViewMessage(string rawMessage) : this() {
        this.rawMessage = rawMessage;

        string[] array = rawMessage.Split(new string[]{"://"}, System.StringSplitOptions.None);

        if (array.Length >= 2) {
            // split to scheme and other part.
            scheme = array[0];

            // concatenate all remaining array items
            string body = string.Empty;
            for(var i = 1; i < array.Length; i++){
                body += array[i];
            }

            // split the path from the query string
            var array2 = body.Split('?');
            path = array2[0];

            args = new Dictionary<string, string>();
            if (array2.Length > 1) {
                var array3 = array2[1].Split('&');
                foreach (var item in array3) {
                    var array4 = item.Split('=');

                    if (array4.Length > 1) {
                        // Pairs with no "=" are skipped, only the text between the first and
                        // second "=" is kept, and a repeated key keeps its last value.
                        args[array4[0]] = WWW.UnEscapeURL(array4[1]);
                    }
                }
            }
        } else {
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }
}
