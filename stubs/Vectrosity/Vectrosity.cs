// Stand-in for Vectrosity (the line-drawing library, not shipped here): the scripts only import its namespace and use none of its members.
namespace Vectrosity
{
}
