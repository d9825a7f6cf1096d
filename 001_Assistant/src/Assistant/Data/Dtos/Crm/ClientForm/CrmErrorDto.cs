/*
 * Error envelope whose data is an untyped array, so Status and Message describe the error.
 */
using RENRILIO.Data.Dtos;

namespace Assistant.Data.Dtos.Crm {
    public class CrmErrorDto : CrmRootDto<object[]> {
        public CrmErrorDto() {
        }
    }
}
