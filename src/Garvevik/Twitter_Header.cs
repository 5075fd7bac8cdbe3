/*
 * Declares a parameterless, void-returning delegate type named SNSShareDelegate.
 */
namespace Garvevik
{
delegate void SNSShareDelegate();
}
