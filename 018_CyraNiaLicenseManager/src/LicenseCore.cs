// The form imports CyraNia.LicenseCore and calls nothing in it (the licence types it reaches through
// Core are CyraNia.Environment's): the namespace is declared, empty.
namespace CyraNia.LicenseCore
{
}
