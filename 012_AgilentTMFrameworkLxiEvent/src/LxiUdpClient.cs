namespace Agilent.TMFramework.Lxi.Event
{
}
