/*
 * Error payload that implements IErrorDto with a code, message, optional error type and per-field
 * validation errors. ToString builds a multi-line report for logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assistant.Data.Enums;
using RENRILIO.Data.Dtos;

namespace Assistant.Data.Dtos
{
    public class ErrorDto : IErrorDto
    {
        public int Code { get; set; }
        public string ErrorMessage { get; set; }
        public ErrorType? ErrorType { get; set; }
        public IDictionary<string, string[]> ValidationErrors { get; set; }

        /// <summary>
        /// Output starts with a blank line, then "ErrorType - …", "ErrorMessage - …" and "Code - …"
        /// lines. When ValidationErrors is null the report ends after Code.
        /// </summary>
        public override string ToString ()
        {
            var builder = new StringBuilder();

            builder.AppendLine();
            builder.AppendFormat("{0} - {1}", nameof (ErrorType), ErrorType);
            builder.AppendLine();
            builder.AppendFormat("{0} - {1}", nameof (ErrorMessage), ErrorMessage);
            builder.AppendLine();
            builder.AppendFormat("{0} - {1}", nameof (Code), Code);

            if (ValidationErrors == null)
                return builder.ToString();

            // Each field becomes one line with its messages joined by "; ". For example, {"Name":
            // ["required", "too long"]} gives "Name: required; too long".
            var errorsStrings = ValidationErrors.Select(pair => $"{pair.Key}: {string.Join("; ", pair.Value)}");
            var formattedErrors = string.Join(System.Environment.NewLine, errorsStrings);

            builder.Append(',');
            builder.AppendLine();
            builder.AppendFormat("{0} - {1}{2}", nameof (ValidationErrors), System.Environment.NewLine, formattedErrors);

            return builder.ToString();
        }
    }
}
