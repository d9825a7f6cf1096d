/*
 * A contract for creating an HTTP message handler, with debug tracing optionally turned on.
 */
using System.Net.Http;

namespace RENRILIO.Platform;

public interface INativeHttpClientHandlerFactory
{
	HttpMessageHandler Create(bool enableDebugTracing = false);
}
