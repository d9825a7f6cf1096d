/*
 * Request body for a password change that serializes the old, new and confirmation passwords under
 * camelCase keys.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Sys.Portal
{
    public class ChangePasswordDto
    {
        /// <summary>
        /// This is the only constructor, so Newtonsoft.Json must bind JSON values through its
        /// parameter names when deserializing.
        /// </summary>
        public ChangePasswordDto (string oldPassword, string newPassword, string confirmPassword)
        {
            OldPassword = oldPassword;
            NewPassword = newPassword;
            ConfirmPassword = confirmPassword;
        }

        [JsonProperty("oldPassword")]
        public string OldPassword { get; set; }

        [JsonProperty("newPassword")]
        public string NewPassword { get; set; }

        [JsonProperty("confirmPassword")]
        public string ConfirmPassword { get; set; }
    }
}
