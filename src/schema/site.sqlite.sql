-- Tables of the site content (SiteService, SiteDao, SiteItemDao) for SQLite
CREATE TABLE tblsite (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    name TEXT,
    dateCreation DATETIME,
    dateModification DATETIME
);

CREATE TABLE tblsiteitem (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    siteId INTEGER,
    key TEXT,
    text TEXT,
    dateCreation DATETIME,
    dateModification DATETIME
);
