/*
 * Checks pure helpers with fixed numbers: page ranges, in-memory paging, PHP-style capitalizing
 * and a multi-key comparer. The assembly attribute turns off parallel runs for every test class,
 * because FormAppSettingTests replaces the AppService of the single Entry.Instance and concurrent
 * tests would swap it under one another.
 */
using System.Collections;
using Shareable;
using Shareable.domain;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shareable.Tests
{
    public class BasicsTests
    {
        [Fact]
        public void PageBarGivesFullLastAndPastTheEndPages()
        {
            // 25 items at 10 a page give 3 pages; page 2 covers items 11 to 20.
            PageBar.initPage(25, 10, 2, out int totalPages, out int startNum, out int endNum);
            Assert.Equal((3, 11, 20), (totalPages, startNum, endNum));

            // The last page is short and runs from 21 to 25.
            PageBar.initPage(25, 10, 3, out totalPages, out startNum, out endNum);
            Assert.Equal((3, 21, 25), (totalPages, startNum, endNum));

            // A page past the end gives 25 to 25, which is only the last item.
            PageBar.initPage(25, 10, 5, out totalPages, out startNum, out endNum);
            Assert.Equal((3, 25, 25), (totalPages, startNum, endNum));
        }

        [Fact]
        public void CMPagingKeepsItemsAndClampsPastTheEndToTheLastShortPage()
        {
            int[] items = { 1, 2, 3, 4, 5, 6, 7 };
            // 7 items at 3 a page give 3 pages, and page 2 covers items 4 to 6.
            CMPaging<int> paging = new CMPaging<int>(items, 2, 3);
            Assert.Equal((3, 2, 4, 6, 7), (paging.numPages, paging.currentPage, paging.numStart, paging.numEnd, paging.totalCount));

            // Page 9 is pulled back to page 3, which holds only item 7; the items array is kept by
            // reference and is not copied.
            paging = new CMPaging<int>(items, 9, 3);
            Assert.Equal((3, 7, 7, 3), (paging.currentPage, paging.numStart, paging.numEnd, paging.numPerPage));
            Assert.Same(items, paging.items);
        }

        [Fact]
        public void PhpStringFunctions()
        {
            // Each character after a space, tab or newline is uppercased, and with two spaces the
            // second one is simply uppercased again.
            Assert.Equal("Hello World\tAnd\nMore  X", PHP.ucwords("hello world\tand\nmore  x"));
            Assert.Equal("HELLO WORLD", PHP.ucwords("hELLO wORLD"));
            Assert.Equal("Hello world", PHP.ucfirst("hello world"));
            Assert.Equal("", PHP.ucfirst(""));
        }

        [Fact]
        public void ObjectComparerSortsByTwoPropertiesOneDescendingWithNullsFirst()
        {
            AppSetting[] settings = {
                new AppSetting { applicationName = "b", code = "x" },
                new AppSetting { applicationName = "a", code = "x" },
                new AppSetting { applicationName = "b", code = "y" },
                new AppSetting { code = "z" },
            };
            ArrayList list = new ArrayList(settings);
            // applicationName ascends with null first, and code descends (true); the order is
            // therefore null/z, a/x, b/y, b/x.
            list.Sort(new ObjectComparer(new[] { "applicationName", "code" }, new[] { false, true }));
            Assert.Equal(new object[] { settings[3], settings[1], settings[2], settings[0] }, list.ToArray());
        }
    }
}
