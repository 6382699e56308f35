/*
 * Works out the page count and the 1-based first and last item numbers for the current page,
 * clipped to the item total.
 */
using System;

namespace Shareable
{
    public static class PageBar
    {
        public static void initPage(int totalItems, int numItemsPerPage, int currentPage, 
            out int totalPages, out int startNum, out int endNum)
        {
            // For 25 items, 10 per page and page 3, this gives 3 pages, start 21, and an end of 30
            // clipped to 25.
            totalPages = (int)Math.Ceiling((double)totalItems / numItemsPerPage);
            startNum = (currentPage * numItemsPerPage) - numItemsPerPage + 1;
            endNum = (currentPage * numItemsPerPage);
            if (startNum < 0) startNum = 1;
           
                if (startNum > totalItems) startNum = totalItems;
            
            if (endNum > totalItems) endNum = totalItems;
        }

    }
}
