// BaseC: the project's own namespace that TimeTable_ClassGroup names in a using directive (it was not
// shipped with the project); the page uses none of its members, so it declares the namespace only.
namespace BaseC
{
}
