/*
 * Default always resolves to the production environment, built lazily on first access.
 * PublicationOnly lets racing threads each build one, but only the first finished instance is kept
 * and returned from then on.
 */
using System;
using System.Threading;

namespace Assistant.Environment
{
    public static class AppEnvironment
    {
        public static AssistantBaseEnvironment Default => ProductionLazy.Value;

        private static readonly Lazy<AssistantBaseEnvironment> DevelopmentLazy = new Lazy<AssistantBaseEnvironment>(() => new DevelopmentEnvironment(), LazyThreadSafetyMode.PublicationOnly);

        private static readonly Lazy<AssistantBaseEnvironment> QaLazy = new Lazy<AssistantBaseEnvironment>(() => new QaEnvironment(), LazyThreadSafetyMode.PublicationOnly);

        private static readonly Lazy<AssistantBaseEnvironment> ProductionLazy = new Lazy<AssistantBaseEnvironment>(() => new ProductionEnvironment(), LazyThreadSafetyMode.PublicationOnly);
    }
}
