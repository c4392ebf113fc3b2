/*
 * Reuses every alarming setting from Alarming unchanged, giving analog outputs a type of their
 * own.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class AoAlarming : Alarming
    {
    }
}
