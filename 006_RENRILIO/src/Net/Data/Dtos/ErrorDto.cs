/*
 * Holds an API error and renders it as multi-line text, adding a validation section only when
 * there are validation errors.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using RENRILIO.Extensions;

namespace RENRILIO.Data.Dtos
{
    public class ErrorDto : IErrorDto
    {
        public int ErrorCode { get; set; }

        public string ErrorName { get; set; }
        public string ErrorMessage { get; set; }

        public IDictionary<string, string[]> ValidationErrors { get; set; }

        public override string ToString()
        {
            // Without validation errors only the code, name and message are printed.
            if (ValidationErrors == null || ValidationErrors.IsEmpty())
            {
                return $" {nameof(ErrorCode)} - {ErrorCode}, \n" +
                       $" {nameof(ErrorName)} - {ErrorName}, \n" +
                       $" {nameof(ErrorMessage)} - {ErrorMessage}";
            }
            else
            {
                // Each key is followed by its messages, one per line, and separate keys are
                // divided by a blank line. For example, key Email with messages Required and
                // Invalid prints "Email:" and then Required and Invalid on the following lines.
                var validationsStrings = ValidationErrors.Select(pair =>
                    $"{pair.Key}: \n " + string.Join("\n", pair.Value));
                var validationsResult = string.Join("\n\n", validationsStrings);

                return $" {nameof(ErrorCode)} - {ErrorCode}, \n" +
                       $" {nameof(ErrorName)} - {ErrorName}, \n" +
                       $" {nameof(ErrorMessage)} - {ErrorMessage} \n" +
                       $" {nameof(ValidationErrors)} : \n " + validationsResult;
            }
        }
    }
}
