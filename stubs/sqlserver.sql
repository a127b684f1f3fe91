-- Stand-in: SQL Server is not available here, so PostgreSQL takes its place through ODBC.
-- This file gives PostgreSQL the few SQL Server features that the application's SQL uses, and
-- nothing else.

-- "UB_USERID collate Chinese_Taiwan_Stroke_CS_AS" (case-sensitive comparison of user ids).
create collation chinese_taiwan_stroke_cs_as from "C";

-- isnull(sum(COUNT_TODAYTOTAL),0)
create function isnull(bigint, bigint) returns bigint
    as $$ select coalesce($1, $2) $$ language sql immutable;

-- SQL Server compares a character column with a number, e.g. PGM_KIND=1.
create function text_eq_integer(text, integer) returns boolean
    as $$ select $1 = $2::text $$ language sql immutable;
create operator = (leftarg = text, rightarg = integer, function = text_eq_integer);
