/*
 * Tree view item with a read-only Name and settable WPF Visibility.
 */
using System.Windows;
namespace SoldeTo.Windows
{
    public interface ITreeviewItem
    {
        string Name { get;}
        Visibility Visibility { get; set; }
    }
}
