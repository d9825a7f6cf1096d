/*
 * Checks how a client-form edit condition chooses the action for a value. If the value satisfies
 * the operator, the condition returns its configured action; if not, it returns the reverse. A
 * boolean true matches the condition value "Y".
 */
using Assistant.Data.Entities.Crm.ClientForm.Fields;
using Assistant.Data.Enums.ClientForm;
using Assistant.Extensions;
using Xunit;

namespace Assistant.Tests;

// Creating or editing a client form: a field's condition shows or hides another field from the value typed in.
public class ClientFormConditionTests
{
    [Fact]
    public void EqualCondition_ShowsOnMatch_AndRevertsOtherwise_WithBooleansAsYN()
    {
        var condition = new ClientFormEditConditionEntity("HAS_CARD", "Y", ClientFormConversionOperator.Equal, "CARD_NO", ClientFormConversionAction.Show);

        Assert.Equal(ClientFormConversionAction.Show, condition.GetDoAction(true));
        Assert.Equal(ClientFormConversionAction.Hide, condition.GetDoAction(false));
        // Null does not match "Y", so it gets the reversed action Hide, the same as false.
        Assert.Equal(ClientFormConversionAction.Hide, condition.GetDoAction(null));
    }

    [Fact]
    public void NotEqualCondition_HidesOnDifferentValue_AndUnknownOperatorDoesNothing()
    {
        var notEqual = new ClientFormEditConditionEntity("TYPE", "person", ClientFormConversionOperator.NotEqual, "COMPANY", ClientFormConversionAction.Hide);

        // "person " with a trailing space counts as different from "person" under NotEqual, so the
        // value is not trimmed before it is compared.
        Assert.Equal(ClientFormConversionAction.Hide, notEqual.GetDoAction("person "));
        Assert.Equal(ClientFormConversionAction.Show, notEqual.GetDoAction("person"));
        // None reverts to None, so a condition that does nothing keeps doing nothing whether or
        // not it matches.
        Assert.Equal(ClientFormConversionAction.None, ClientFormConversionAction.None.RevertDoAction());
    }
}
