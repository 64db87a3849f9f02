/*
 * One error string decides whether an operation succeeded: null or empty means success. Result and
 * ToString are both derived from it. Subclasses set it through the internal constructor or the
 * protected field.
 */
using System;
using System.Text;

namespace IAPC.Metro.Util
{
    /*
     Base of all template classes
     */
    public class BaseOfCallbackTemplate
    {
        protected string error;

        /*
         Represent the result of an operation. Null if no error. 
         */
        public string Error
        {
            get { return error; }
        }

        /*
         Gets a flag to determine if the operation succeeded
         */
        public bool IsSuccess
        {
            // An empty string counts as success, just like null.
            get { return String.IsNullOrEmpty(error);}
        }

        [Obsolete("Use IsSuccess property")]
        public ResultTypes Result
        {
            get { return IsSuccess ? ResultTypes.Success : ResultTypes.Error; }
        }
        
        public enum ResultTypes
        {
            Error,
            Success
        };

        internal BaseOfCallbackTemplate(string error)
        {
            this.error = error;
        }

        #region ToString
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine(String.Format("IsSuccess : {0}", IsSuccess));
            // A null error prints as blank text after the label.
            strBuilder.AppendLine(String.Format("Error : {0}", error == null ? String.Empty : error));
            return strBuilder.ToString();
        }
        #endregion
    }
}
