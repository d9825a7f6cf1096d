/*
 * Defines a marker attribute that property-change tooling can detect by its name.
 */
namespace PropertyChanged;
using System;

internal sealed class DoNotNotifyAttribute : Attribute { }
