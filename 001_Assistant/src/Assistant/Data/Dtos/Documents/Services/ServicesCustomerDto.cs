/*
 * Holds a person's name parts and two phone numbers as strings. ServicesDocumentDto uses it for
 * both the customer and the receiver.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Services;

public class ServicesCustomerDto
{
    [JsonProperty("Name")]
    public string Name { set; get; }

    [JsonProperty("surname")]
    public string Surname { set; get; }

    [JsonProperty("patronymic")]
    public string Patronymic { set; get; }

    [JsonProperty("PhoneNumberFirst")]
    public string PhoneNumberFirst { get; set; }

    [JsonProperty("PhoneNumberSecond")]
    public string PhoneNumberSecond { get; set; }
}
