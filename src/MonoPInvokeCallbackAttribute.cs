/*
 * Attribute whose constructor takes a type and keeps nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {
  public MonoPInvokeCallbackAttribute(Type type) {}
}
