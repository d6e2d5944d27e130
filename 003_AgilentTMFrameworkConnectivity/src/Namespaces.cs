// Namespaces this part's files import that no part it references declares; the view uses no
// type from them.
namespace Agilent.TMFramework.ApplicationUtilities
{
}

namespace Agilent.TMFramework.InstrumentIO
{
}

namespace Agilent.TMFramework.InstrumentIO.SourceCode.Discoveries
{
}
