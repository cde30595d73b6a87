-- Stand-in for SQL Server's built-in T-SQL functions and operators: the few that the product's
-- T-SQL and EF6's SQL Server generator use and PostgreSQL 15 lacks. Loaded before the product schema;
-- re-runnable.
CREATE SCHEMA IF NOT EXISTS dbo;

CREATE OR REPLACE FUNCTION dbo.isnull(a anycompatible, b anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE(a, b)';
CREATE OR REPLACE FUNCTION dbo.year(d timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT EXTRACT(YEAR FROM d)::integer';
CREATE OR REPLACE FUNCTION dbo.month(d timestamp) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT EXTRACT(MONTH FROM d)::integer';
CREATE OR REPLACE FUNCTION dbo.sysdatetime() RETURNS timestamp
    LANGUAGE sql STABLE AS 'SELECT localtimestamp';

-- 'a' + 'b' concatenates text.
DROP OPERATOR IF EXISTS dbo.+ (text, text);
CREATE OPERATOR dbo.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- bit columns compared with 1 / 0, either side (EF writes "1 = [x].[Flag]", the given SQL "IsMovedToFSSP = 1").
CREATE OR REPLACE FUNCTION dbo.bool_eq_int(a boolean, b integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT a = (b <> 0)';
CREATE OR REPLACE FUNCTION dbo.bool_ne_int(a boolean, b integer) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT a <> (b <> 0)';
CREATE OR REPLACE FUNCTION dbo.int_eq_bool(a integer, b boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT (a <> 0) = b';
CREATE OR REPLACE FUNCTION dbo.int_ne_bool(a integer, b boolean) RETURNS boolean
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT (a <> 0) <> b';
DROP OPERATOR IF EXISTS dbo.= (boolean, integer);
DROP OPERATOR IF EXISTS dbo.<> (boolean, integer);
DROP OPERATOR IF EXISTS dbo.= (integer, boolean);
DROP OPERATOR IF EXISTS dbo.<> (integer, boolean);
CREATE OPERATOR dbo.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_eq_int);
CREATE OPERATOR dbo.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = dbo.bool_ne_int);
CREATE OPERATOR dbo.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dbo.int_eq_bool);
CREATE OPERATOR dbo.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = dbo.int_ne_bool);

-- T-SQL COUNT is int and SUM keeps its argument's type (PostgreSQL widens both); the rewriter
-- calls these for COUNT( and SUM( (COUNT_BIG( becomes PostgreSQL's own count).
CREATE OR REPLACE FUNCTION dbo.tsql_count_step(n integer) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT n + 1';
CREATE OR REPLACE FUNCTION dbo.tsql_count_step(n integer, v anyelement) RETURNS integer
    LANGUAGE sql IMMUTABLE STRICT AS 'SELECT n + 1';
CREATE OR REPLACE AGGREGATE dbo.tsql_count(*) (SFUNC = dbo.tsql_count_step, STYPE = integer, INITCOND = '0');
CREATE OR REPLACE AGGREGATE dbo.tsql_count(anyelement) (SFUNC = dbo.tsql_count_step, STYPE = integer, INITCOND = '0');
CREATE OR REPLACE AGGREGATE dbo.tsql_count(text) (SFUNC = dbo.tsql_count_step, STYPE = integer, INITCOND = '0');
CREATE OR REPLACE AGGREGATE dbo.tsql_sum(integer) (SFUNC = int4pl, STYPE = integer);
CREATE OR REPLACE AGGREGATE dbo.tsql_sum(bigint) (SFUNC = int8pl, STYPE = bigint);
CREATE OR REPLACE AGGREGATE dbo.tsql_sum(numeric) (SFUNC = numeric_add, STYPE = numeric);
CREATE OR REPLACE AGGREGATE dbo.tsql_sum(real) (SFUNC = float4pl, STYPE = real);
CREATE OR REPLACE AGGREGATE dbo.tsql_sum(double precision) (SFUNC = float8pl, STYPE = double precision);
