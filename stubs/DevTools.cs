// Stands in for the DevTools library that the collision controllers name in their usings; nothing
// in it is used.
namespace DevTools.Utilities {
}
