/*
 * Computes a paging summary over an array. The constructor works out the page count, clamps a
 * requested page that lies past the end, and derives the 1-based positions of the page's first and
 * last items, storing each value through a private setter. Public properties then expose these
 * values, and the only setters are private and empty, so nothing can change them after
 * construction. The array is stored whole rather than cut to the current page; numStart and numEnd
 * mark the page's range inside it.
 */
namespace Shareable.domain
{

    using System;

	[Serializable]
    public class CMPaging<T> {
    
        private T[] _items;
        private int _numPerPage;
        private int _numPages;
        private int _totalCount;
        private int _currentPage;
        private int _numStart;
        private int _numEnd;

        /// <summary>
        /// Throws DivideByZeroException when numPerPage is 0, because decimal division by zero
        /// throws, and NullReferenceException when items is null.
        /// </summary>
        public CMPaging(T[] items, int currentPage, int numPerPage) {
        
            // This empty array is replaced by setItems further down.
            _items = new T[0];
            int totalCount = items.Length;
            // Rounds up so that a partial last page counts: 25 items at 10 per page gives 2.5,
            // which becomes 3.
            int numPages = (int) Math.Ceiling((decimal) totalCount / numPerPage);            
            
            // Only a page past the last is clamped, so 0 or a negative page passes through
            // unchanged. With no items numPages is 0, so every positive page becomes 0.
            if(numPages < currentPage) {
                currentPage = numPages;
            }
            
            // 1-based position of the page's first item: page 3 at 10 per page gives 30 - 10 + 1 =
            // 21. Page 0 gives 1 - numPerPage, for example -9.
            int startCount = ((currentPage) * numPerPage) - numPerPage + 1;
            int endCount = (currentPage) * numPerPage;

            // Caps the last position at the item count, so page 3 of 25 items ends at 25 rather
            // than 30.
            if(endCount > totalCount) {
                endCount = totalCount;
            }
            
            setItems(items);
            setTotalCount(totalCount);
            setNumPerPage(numPerPage);
            setNumEnd(endCount);
            setNumStart(startCount);
            setNumPages(numPages);
            setCurrentPage(currentPage);
        }

        public T[] items { get {
                return getItems();
            }
            // The setter body is empty, so any assignment is discarded; only the constructor,
            // through setItems, stores items.
            private set {
            } 
        }
        public T[] getItems() {
            return _items;
        }
        private void setItems(T[] items) {
            _items = items;
        }

        public int numPerPage { get {
                return getNumPerPage();
            }
            private set {
            } 
        }
        public int getNumPerPage() {
            return _numPerPage;
        }
        private void setNumPerPage(int numPerPage) {
            _numPerPage = numPerPage;
        }

        public int numPages { get {
                return getNumPages();
            }
            private set {
            } 
        }
        public int getNumPages() {
            return _numPages;
        }
        private void setNumPages(int numPages) {
            _numPages = numPages;
        }

        public int numCount { get {
                return getNumCount();
            }
        }
        /// <summary>
        /// Counts the whole stored array, so it equals totalCount rather than the number of items
        /// on the current page.
        /// </summary>
        public int getNumCount() {
            return _items.Length;
        }

        public int totalCount { get {
                return getTotalCount();
            }
        }
        public int getTotalCount() {
            return _totalCount;
        }
        private void setTotalCount(int totalCount) {
            _totalCount = totalCount;
        }

        public int currentPage { get {
                return getCurrentPage();
            }
        }

        public int getCurrentPage() {
            return _currentPage;
        }

        private void setCurrentPage(int currentPage) {
            _currentPage = currentPage;
        }

        public int numStart { get {
                return getNumStart();
            }
        }
        public int getNumStart() {
            return _numStart;
        }
        private void setNumStart(int numStart) {
            _numStart = numStart;
        }
        
        public int numEnd { get {
                return getNumEnd();
            }
        }
        public int getNumEnd() {
            return _numEnd;
        }
        private void setNumEnd(int numEnd) {
            _numEnd = numEnd;
        }
    }
}
