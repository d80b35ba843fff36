/*
 * Declares callback delegates and two single-method interfaces for item insert, remove, clear and
 * reorder, selection and property changes, centring and commands; none carries an implementation.
 */
namespace EZData {

	public delegate void CenterItemDelegate(int position, float delay);

	public delegate void Command();

	public interface IBinding {
		void OnContextChange();
	}

	public delegate void ItemInsertDelegate(int position, Context insertedItem);

	public delegate void ItemRemoveDelegate(int position);

	public delegate void ItemsClearDelegate();

	public delegate void ItemsReorderDelegate(int oldPosition, int newPosition);

	public delegate void NotifyPropertyChanged();

	public delegate void SelectionChangeDelegate();

	public interface UIBinding {
		void SetUIComponnent();
	}
}
