/*
 * A contract for setting the screen brightness to a value and restoring it later.
 */
namespace RENRILIO.Platform;

public interface IScreenBrightness
{
	void SetBrightness(float value);

	void RestoreBrightness();
}
