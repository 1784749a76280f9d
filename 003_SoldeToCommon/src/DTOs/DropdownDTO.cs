/*
 * Carries one dropdown entry with ids and labels; Children nests further entries of the same type,
 * so entries can form a tree.
 */
using System.Collections.Generic;

namespace SoldeTo.Common.DTOs
{
    public class DropdownDTO
    {
        public int Id { get; set; }
        public string ParentLabel { get; set; }
        public string ChildLabel { get; set; }
        public string AlternativeId { get; set; }
        public List<DropdownDTO> Children { get; set;}
        public bool IsMultiLevel { get; set; }
    }
}
