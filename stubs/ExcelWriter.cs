// Stand-in for the Jeans.ExcelWriter library, which is not to be had here: src/Recibo.cs only
// names its namespace in a using and calls nothing of it, so the namespace stands empty.
namespace Jeans.ExcelWriter
{
}
