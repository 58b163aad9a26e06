/*
 * Serializable name and data pair for one condition document. When user conditions are saved, the
 * name becomes the file's base name and the data becomes the file's text.
 */
using System;

using jp.co.lordario;
using jp.co.lordario.Dratanor.Data;
using jp.co.lordario.Dratanor.Data.SqlServer;

namespace jp.co.lordario.Web.WebService.DratanorService
{
    [Serializable]
    public class ConditionDictonary
    {
        private string _name;
        private string _data;

        /// <summary>
        /// Leaves both fields null; XML serialization of web-method parameters needs a
        /// parameterless constructor to rebuild instances.
        /// </summary>
        public ConditionDictonary(){}
        public ConditionDictonary(string name, string data)
        {
            if(name == null)
                throw new ArgumentNullException("name");
            if(data == null)
                throw new ArgumentNullException("data");

            if(name.Length == 0)
                throw new ArgumentException("param is emtpy", "name");
            if(data.Length == 0)
                throw new ArgumentException("param is emtpy", "data");

            this._name = name;
            this._data = data;
        }

        public string Name
        {
            get{ return this._name; }
            // Null assignments are ignored, so a value once set stays non-null. Empty strings are
            // still accepted here, unlike in the two-argument constructor.
            set
            {
                if(value != null)
                    this._name = value;
            }
        }

        public string Data
        {
            get{ return this._data; }
            set
            {
                if(value != null)
                    this._data = value;
            }
        }
    }
}
