// BaseC: the project's own namespace that TimeTable_ClassGroup.aspx.cs names in a using directive (it was not
// shipped with the first commit); the page uses none of its members, so it declares the namespace only.
namespace BaseC
{
}
