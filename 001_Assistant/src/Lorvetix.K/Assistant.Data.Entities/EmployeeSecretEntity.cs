/*
 * Mutable holder for a secret hash and TOTP size and lifetime.
 */
namespace Assistant.Data.Entities;

public class EmployeeSecretEntity
{
    public string SecretHash { get; set; }

    public int TotpSize { get; set; }

    public int TotpLifetime { get; set; }
}
