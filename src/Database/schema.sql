-- The product's database schema (tables, views, report functions, reference rows), PostgreSQL dialect.
-- Stands in for the product's SQL Server schema: loaded by stubs/PostgreSql/start.sh after compat.sql,
-- into a freshly recreated schema dbo. Names are lower case and unquoted, so the unquoted mixed-case
-- names of the DAOs' SQL and the EF names (lower-cased by the stand-in) both meet them.
-- Tables: one per EF entity (UnitOfWork.BuildModel), table dbo.<Entity>Set, columns = mapped properties;
-- the operation documents are table-per-type under operationset (their ids come from operationset).
-- No foreign-key constraints: the DAOs delete children themselves.

-- Platform
create table dbo.inspectorateset (id bigserial primary key, name text, code integer not null);
create table dbo.inspectorset (id bigserial primary key, name text, inspectorate_id bigint);
create table dbo.personset (id bigserial primary key, name text, personnumber bigint not null, birthdate timestamp,
    inspectorate_id bigint, isdeprivation boolean, persongroup_id bigint);
create table dbo.operationtypeset (id bigserial primary key, name text);
create table dbo.operationset (id bigserial primary key, operationdate timestamp, operationtype_id bigint,
    inspector_id bigint, person_id bigint);
create table dbo.specialdocumenttypeset (id bigserial primary key, name text);
create table dbo.subtypeset (id bigserial primary key, name text);
create table dbo.specialdocumentblockset (id bigserial primary key, serie text, subtype_id bigint);
create table dbo.specialdocumentset (id bigserial primary key, number text, specialdocumentblock_id bigint);
create table dbo.operationspecialdocumentset (id bigserial primary key, operation_id bigint,
    specialdocumenttype_id bigint, specialdocument_id bigint);
create table dbo.paidactionset (id bigserial primary key, operation_id bigint, price numeric(18,2) not null);
create table dbo.paymentset (id bigserial primary key, paidaction_id bigint, price numeric(18,2) not null);
create table dbo.submitteddocumentset (id bigserial primary key, operation_id bigint, name text);
create table dbo.gisgmpchargereferenceset (id bigserial primary key, operation_id bigint not null);
create table dbo.photocopyset (id bigserial primary key, object_id bigint not null, objecttype text);
create table dbo.regionoptionset (id bigserial primary key, code integer not null, value text);
create table dbo.logselectset (id bigserial primary key, registername text, description text,
    logdate timestamp not null);

-- Reference lists
create table dbo.typepersonset (id bigserial primary key, name text);
create table dbo.typemachineryset (id bigserial primary key, name text);
create table dbo.violationtypeset (id bigserial primary key, name text);
create table dbo.protocolsolutionset (id bigserial primary key, name text);
create table dbo.punishmenttypeset (id bigserial primary key, name text);
create table dbo.punishmentabolitionreasonset (id bigserial primary key, name text);
create table dbo.punishmentwordingtypeset (id bigserial primary key, name text);
create table dbo.presentmenttypeset (id bigserial primary key, name text);
create table dbo.admonishmentviolationstatusset (id bigserial primary key, name text);
create table dbo.administrativeadmonishmentdispatchmethodset (id bigserial primary key, name text);
create table dbo.administrativeadmonishmentstatementtemplateset (id bigserial primary key, name text);
create table dbo.protocolsupplementtemplateset (id bigserial primary key, name text);
create table dbo.articleviolationsset (id bigserial primary key, number text, name text, typeperson_id bigint,
    isactive boolean not null, istaxi boolean not null, isattraction boolean not null, ordernumber integer);
create table dbo.violationtemplateset (id bigserial primary key, text text, articleviolations_id bigint);
create table dbo.establishedtemplateset (id bigserial primary key, text text, articleviolations_id bigint);
create table dbo.considerset (id bigserial primary key, name text, inspectorate_id bigint);
create table dbo.explanationset (id bigserial primary key, name text, inspectorate_id bigint);

-- Objects of supervision (attractionset and workonlineset: no entity maps them, views read them)
create table dbo.carset (id bigserial primary key, person_id bigint, inspectorate_id bigint, number text,
    enginenumber text, worknumber text, issuedgrz text, name text, mark text, isarchive boolean not null);
create table dbo.equipmentset (id bigserial primary key, person_id bigint, inspectorate_id bigint,
    factorynumber text, name text, installationposition text, passportserie text, passportnumber text,
    issuedate timestamp, markname text, archivedate timestamp);
create table dbo.attractionset (id bigserial primary key, person_id bigint, inspectorate_id bigint, mark text,
    registrationnumber text, worknumber text, installationposition text, passportserie text, passportnumber text,
    passportissuedate timestamp, potentialbiomechanicalrisk text, isarchive boolean not null default false);
create table dbo.workonlineset (id bigserial primary key, inspectorate_id bigint, operationdate timestamp, name text);

-- Operation documents (table per type: id = operationset.id)
create table dbo.administrativeviolationset (id bigint primary key, protocolserie text, protocolnumber text,
    number text, numberinyear integer, protocolcreatingdatetime timestamp, articleviolations_id bigint,
    protocolsolution_id bigint, typeperson_id bigint, workonline_id bigint, revisionviolation_id bigint,
    administrativeprescription_id bigint, presentment_id bigint, certificateisconfiscation boolean,
    certificateserie text, certificatenumber bigint, ownername text, ismovedtofssp boolean not null);
create table dbo.administrativeprescriptionset (id bigint primary key, prescriptionserie text,
    prescriptionnumber text, articleviolations_id bigint, typeperson_id bigint, officialperson_id bigint,
    officialpersonposition text, isdone boolean not null, workonline_id bigint, revisionviolation_id bigint);
create table dbo.presentmentset (id bigint primary key, presentmentserie text, presentmentnumber text,
    presentmenttype_id bigint, officialperson_id bigint, officialpersonposition text, isdone boolean not null);
create table dbo.administrativeadmonishmentset (id bigint primary key, admonishmentserie text,
    admonishmentnumber text, admonishmentviolationstatus_id bigint);

-- Their dependent rows
create table dbo.administrationviolationdecisionset (id bigserial primary key, articleviolations_id bigint,
    punishmenttype_id bigint, punishmentabolitionreason_id bigint, inspector_id bigint, number text,
    resolutionserie text, resolutionnumber text, resolutioncreatingdatetime timestamp, finesum numeric(18,2),
    maxperfomancedate timestamp, perfomancedate timestamp, abolitiondate timestamp, returndate timestamp,
    ishalffinesum boolean not null, administrativeviolation_id bigint not null);
create table dbo.administrativenotificationset (id bigserial primary key, inspector_id bigint, person_id bigint,
    notificationnumber bigint, notificationdate timestamp, administrativeviolation_id bigint);
create table dbo.prescriptionobjectviolationset (id bigserial primary key, administrativeprescription_id bigint,
    typemachinery_id bigint, violationtype_id bigint, car_id bigint, attraction_id bigint, equipment_id bigint);
create table dbo.presentmentobjectviolationset (id bigserial primary key, presentment_id bigint,
    typemachinery_id bigint, violationtype_id bigint, car_id bigint, equipment_id bigint);
create table dbo.admonishmentobjectviolationset (id bigserial primary key, administrativeadmonishment_id bigint,
    typemachinery_id bigint, violationtype_id bigint, car_id bigint, equipment_id bigint, attraction_id bigint);

-- Reference rows whose ids the code names as constants
insert into dbo.specialdocumenttypeset (id, name) values (1, 'Протокол (физическое лицо)'),
    (2, 'Протокол (юридическое лицо)'), (3, 'Постановление'), (4, 'Предписание'), (5, 'Представление'),
    (6, 'Предостережение');
insert into dbo.typepersonset (id, name) values (1, 'Физическое лицо'), (2, 'Индивидуальный предприниматель'),
    (3, 'Должностное лицо'), (4, 'Юридическое лицо');
insert into dbo.typemachineryset (id, name) values (1, 'Машина'), (2, 'Аттракцион'), (3, 'Оборудование');
insert into dbo.protocolsolutionset (id, name) values (1, 'Рассмотрено в инспекции'), (2, 'Передано в суд');
insert into dbo.punishmentabolitionreasonset (id, name) values (1, 'Вышестоящим органом'), (2, 'Судом');
select setval('dbo.specialdocumenttypeset_id_seq', 6), setval('dbo.typepersonset_id_seq', 4),
    setval('dbo.typemachineryset_id_seq', 3), setval('dbo.protocolsolutionset_id_seq', 2),
    setval('dbo.punishmentabolitionreasonset_id_seq', 2);

-- Views read by the DAOs (SELECT * FROM vw... WHERE ...)

-- One row per protocol, with its (latest) decision. The columns after isexistgisgmpcharge are not
-- read by the DAOs; the fn* report functions below filter on them.
create view dbo.vwadministrativeviolation as
select v.id, v.id as operation_id, i.inspectorate_id, o.operationdate, p.personnumber, p.name as personname,
    v.ownername,
    nullif(concat_ws(' ', v.protocolserie, v.protocolnumber), '') as protocolserienumber,
    nullif(concat_ws(' ', d.resolutionserie, d.resolutionnumber), '') as resolutionserienumber,
    v.protocolcreatingdatetime, d.resolutioncreatingdatetime,
    a.number as articleviolationsnumberprotocol, pt.name as punishmenttype,
    d.finesum, coalesce(d.finesum, 0) as finesum1,
    coalesce((select sum(pm.price) from dbo.paidactionset pa join dbo.paymentset pm on pm.paidaction_id = pa.id
              where pa.operation_id = v.id), 0) as paid,
    d.maxperfomancedate, d.perfomancedate, d.abolitiondate, v.ismovedtofssp,
    exists (select 1 from dbo.gisgmpchargereferenceset g where g.operation_id = v.id) as isexistgisgmpcharge,
    d.id as administrationviolationdecision_id, v.typeperson_id, v.protocolsolution_id, d.punishmenttype_id,
    d.punishmentabolitionreason_id, da.number as articleviolationsnumberdecision, d.ishalffinesum, d.returndate,
    v.certificateisconfiscation, v.certificateserie, v.certificatenumber
from dbo.administrativeviolationset v
join dbo.operationset o on o.id = v.id
left join dbo.inspectorset i on i.id = o.inspector_id
left join dbo.personset p on p.id = o.person_id
left join dbo.articleviolationsset a on a.id = v.articleviolations_id
left join dbo.administrationviolationdecisionset d on d.id =
    (select max(x.id) from dbo.administrationviolationdecisionset x where x.administrativeviolation_id = v.id)
left join dbo.punishmenttypeset pt on pt.id = d.punishmenttype_id
left join dbo.articleviolationsset da on da.id = d.articleviolations_id;

create view dbo.vwadministrativeviolationforgeps as
select * from dbo.vwadministrativeviolation;

-- One row per decision of a protocol handed over to the bailiffs (FSSP).
create view dbo.vwadministrativeviolationforfssp as
select v.id, d.id as administrationviolationdecision_id, v.inspectorate_id, v.operationdate, v.personname,
    nullif(concat_ws(' ', d.resolutionserie, d.resolutionnumber), '') as resolutionserienumber, d.finesum, v.paid
from dbo.vwadministrativeviolation v
join dbo.administrationviolationdecisionset d on d.administrativeviolation_id = v.id
where v.ismovedtofssp;

-- No violationscount column here: the DAO adds it with SELECT prescr.*, ViolationsCount.
create view dbo.vwadministrativeprescription as
select r.id, i.inspectorate_id, o.operationdate, p.personnumber, p.name as personname,
    nullif(concat_ws(' ', r.prescriptionserie, r.prescriptionnumber), '') as prescriptionserienumber
from dbo.administrativeprescriptionset r
join dbo.operationset o on o.id = r.id
left join dbo.inspectorset i on i.id = o.inspector_id
left join dbo.personset p on p.id = o.person_id;

create view dbo.vwadministrativepresentment as
select r.id, i.inspectorate_id, o.operationdate, o.operationdate as violationdate, p.personnumber,
    p.name as personname, nullif(concat_ws(' ', r.presentmentserie, r.presentmentnumber), '') as presentmentserienumber
from dbo.presentmentset r
join dbo.operationset o on o.id = r.id
left join dbo.inspectorset i on i.id = o.inspector_id
left join dbo.personset p on p.id = o.person_id;

create view dbo.vwadministrativeadmonishment as
select r.id, i.inspectorate_id, o.operationdate, o.operationdate as violationdate, p.personnumber,
    p.name as personname,
    nullif(concat_ws(' ', r.admonishmentserie, r.admonishmentnumber), '') as admonishmentserienumber
from dbo.administrativeadmonishmentset r
join dbo.operationset o on o.id = r.id
left join dbo.inspectorset i on i.id = o.inspector_id
left join dbo.personset p on p.id = o.person_id;

create view dbo.vwarticleviolations as
select a.id, a.number, a.name, t.name as typepersonname, a.isactive
from dbo.articleviolationsset a
left join dbo.typepersonset t on t.id = a.typeperson_id;

create view dbo.vwworkonline as
select id, inspectorate_id, operationdate, name from dbo.workonlineset;

create view dbo.vwcar as
select c.id, c.id as car_id, c.inspectorate_id, c.number, c.enginenumber, c.worknumber, c.issuedgrz,
    c.name as carname, c.mark, p.personnumber, c.isarchive
from dbo.carset c
left join dbo.personset p on p.id = c.person_id;

create view dbo.vwequipment as
select e.id, e.factorynumber, e.inspectorate_id, e.name, e.installationposition, e.passportserie,
    e.passportnumber, e.issuedate, e.markname, e.archivedate, p.personnumber
from dbo.equipmentset e
left join dbo.personset p on p.id = e.person_id;

create view dbo.vwattraction as
select a.id as attraction_id, a.inspectorate_id, a.mark as attractionmark, a.registrationnumber, a.worknumber,
    a.installationposition, a.passportserie, a.passportnumber, a.passportissuedate,
    a.potentialbiomechanicalrisk, p.personnumber, a.isarchive
from dbo.attractionset a
left join dbo.personset p on p.id = a.person_id;

create view dbo.vwpersoncommon as
select id, name, birthdate, inspectorate_id, personnumber from dbo.personset;

-- Report functions, called as SELECT ... FROM fnX({0}, {1}, ...). A null inspectorate means all
-- inspectorates; a null period bound is open.

-- Protocols, fines imposed and paid per month / year of the period (periods without protocols give zeros).
create function dbo.fnadministrativeviolationbymonth(p_begin timestamp, p_end timestamp, p_inspectorate bigint)
returns table (currentmonth timestamp, violationscount bigint, pricesum numeric, paidsum numeric)
language sql stable as $$
    select m.m, count(v.id), coalesce(sum(v.finesum), 0), coalesce(sum(v.paid), 0)
    from generate_series(date_trunc('month', p_begin), date_trunc('month', p_end), interval '1 month') m(m)
    left join dbo.vwadministrativeviolation v on date_trunc('month', v.operationdate) = m.m
        and (p_inspectorate is null or v.inspectorate_id = p_inspectorate)
    group by m.m
    order by m.m
$$;

create function dbo.fnadministrativeviolationbyyear(p_begin timestamp, p_end timestamp, p_inspectorate bigint)
returns table (currentyear timestamp, violationscount bigint, pricesum numeric, paidsum numeric)
language sql stable as $$
    select y.y, count(v.id), coalesce(sum(v.finesum), 0), coalesce(sum(v.paid), 0)
    from generate_series(date_trunc('year', p_begin), date_trunc('year', p_end), interval '1 year') y(y)
    left join dbo.vwadministrativeviolation v on date_trunc('year', v.operationdate) = y.y
        and (p_inspectorate is null or v.inspectorate_id = p_inspectorate)
    group by y.y
    order by y.y
$$;

-- Fines overdue on p_date: deadline passed, not executed, not abolished, paid less than imposed.
create function dbo.fnadministrativeviolationnotpayreport(p_inspectorate bigint, p_date timestamp)
returns table (id bigint, protocolserienumber text, personname text, finesum numeric, paid numeric,
    maxperfomancedate timestamp)
language sql stable as $$
    select v.id, v.protocolserienumber, v.personname, v.finesum, v.paid, v.maxperfomancedate
    from dbo.vwadministrativeviolation v
    where (p_inspectorate is null or v.inspectorate_id = p_inspectorate)
        and v.maxperfomancedate <= p_date and v.perfomancedate is null and v.abolitiondate is null
        and v.paid < v.finesum
$$;

-- Driving licences confiscated and not yet returned on p_reportdate.
create function dbo.fnreportdeprivation(p_inspectorate bigint, p_reportdate timestamp)
returns table (id bigint, personname text, certificateserie text, certificatenumber bigint,
    resolutionserienumber text, returndate timestamp)
language sql stable as $$
    select v.id, v.personname, v.certificateserie, v.certificatenumber, v.resolutionserienumber, v.returndate
    from dbo.vwadministrativeviolation v
    where (p_inspectorate is null or v.inspectorate_id = p_inspectorate)
        and v.certificateisconfiscation is true
        and (v.returndate is null or v.returndate > p_reportdate)
$$;

-- Decisions imposing a fine, made in the period.
create function dbo.fnpenaltyreport(p_inspectorate bigint, p_begin timestamp, p_end timestamp)
returns table (id bigint, personname text, resolutionserienumber text, finesum numeric, paid numeric,
    perfomancedate timestamp)
language sql stable as $$
    select v.id, v.personname, v.resolutionserienumber, v.finesum, v.paid, v.perfomancedate
    from dbo.vwadministrativeviolation v
    where (p_inspectorate is null or v.inspectorate_id = p_inspectorate) and v.finesum > 0
        and v.resolutioncreatingdatetime between coalesce(p_begin, '-infinity') and coalesce(p_end, 'infinity')
$$;

-- The same, only decisions allowing payment of half the fine.
create function dbo.fnpenaltyhalfsumreport(p_inspectorate bigint, p_begin timestamp, p_end timestamp)
returns table (id bigint, personname text, resolutionserienumber text, finesum numeric, paid numeric,
    perfomancedate timestamp)
language sql stable as $$
    select v.id, v.personname, v.resolutionserienumber, v.finesum, v.paid, v.perfomancedate
    from dbo.vwadministrativeviolation v
    where (p_inspectorate is null or v.inspectorate_id = p_inspectorate) and v.finesum > 0 and v.ishalffinesum
        and v.resolutioncreatingdatetime between coalesce(p_begin, '-infinity') and coalesce(p_end, 'infinity')
$$;

-- Per inspectorate: protocols of the period, their decisions, fines imposed and paid.
create function dbo.fnreportcontrolviolations(p_begin timestamp, p_end timestamp)
returns table (inspectoratename text, violationscount bigint, decisionscount bigint, finesum numeric, paid numeric)
language sql stable as $$
    select n.name, count(*), count(v.administrationviolationdecision_id), coalesce(sum(v.finesum), 0),
        coalesce(sum(v.paid), 0)
    from dbo.vwadministrativeviolation v
    join dbo.inspectorateset n on n.id = v.inspectorate_id
    where v.operationdate between coalesce(p_begin, '-infinity') and coalesce(p_end, 'infinity')
    group by n.id, n.name
    order by n.name
$$;

-- One cell of the KoAP-6 form: always exactly one row, count of protocols and sum of their fines.
-- p_datetype: 1 protocol date, 2 decision date, 3 abolition date; p_articletype: 1 protocol's article,
-- 2 decision's article, 0 any; p_punishmenttype: 1 decision's punishment type, 2 abolition reason, 0 any.
create function dbo.fnreportkch6sub(p_inspectorate bigint, p_begin timestamp, p_end timestamp,
    p_typeperson bigint, p_article text, p_punishment bigint, p_protocolsolution bigint, p_datetype integer,
    p_articletype integer, p_punishmenttype integer)
returns table (count bigint, sum numeric)
language sql stable as $$
    select count(*), coalesce(sum(v.finesum), 0)
    from dbo.vwadministrativeviolation v
    where (p_inspectorate is null or v.inspectorate_id = p_inspectorate)
        and v.typeperson_id = p_typeperson
        and case p_datetype when 1 then v.operationdate when 2 then v.resolutioncreatingdatetime
                            when 3 then v.abolitiondate end
            between coalesce(p_begin, '-infinity') and coalesce(p_end, 'infinity')
        and (p_articletype = 0 or p_article = case p_articletype when 1 then v.articleviolationsnumberprotocol
                                                                 when 2 then v.articleviolationsnumberdecision end)
        and (p_protocolsolution is null or v.protocolsolution_id = p_protocolsolution)
        and (p_punishmenttype = 0 or p_punishment = case p_punishmenttype
                                                        when 1 then v.punishmenttype_id
                                                        when 2 then v.punishmentabolitionreason_id end)
$$;
