-- Source of sm_md.mdb (the school calendar of 2026): one row a day from 2026-03-01 (mdno 1)
-- to 2027-02-28, weeks starting on Sunday, and the school-calendar days (huhangsa).
-- bcolor: 1 school day, 2 Sunday, 4 Saturday, 0 public holiday, 12 vacation.
create table sm_md (mdno integer, amd text, ay text, atweek integer, bcolor text);
create table huhangsa (shmd text, nayoung text, huyear text, huha text, huno integer, huchasi integer);
insert into huhangsa values
 ('3.1','삼일절','1,2,3,4,5,6','0',1,1), ('3.2','입학식','1','1',2,1), ('5.5','어린이날','1,2,3,4,5,6','0',3,1),
 ('6.6','현충일','1,2,3,4,5,6','0',4,1), ('8.15','광복절','1,2,3,4,5,6','0',5,1), ('10.3','개천절','1,2,3,4,5,6','0',6,1),
 ('10.9','한글날','1,2,3,4,5,6','0',7,1), ('12.12','토요휴업일','1,2,3,4,5,6','7',8,1), ('12.24','겨울방학식','1,2,3,4,5,6','1',9,1),
 ('12.25','성탄절','1,2,3,4,5,6','0',10,1), ('1.1','신정','1,2,3,4,5,6','0',11,1), ('2.12','졸업식','6','1',12,1);
insert into sm_md
 with recursive d(n) as (select 0 union all select n + 1 from d where n < 364)
 select n + 1,
        cast(strftime('%m', '2026-03-01', '+' || n || ' days') as integer) || '.' ||
        cast(strftime('%d', '2026-03-01', '+' || n || ' days') as integer),
        substr('일월화수목금토', strftime('%w', '2026-03-01', '+' || n || ' days') + 1, 1),
        n / 7 + 1,
        case strftime('%w', '2026-03-01', '+' || n || ' days') when '0' then '2' when '6' then '4' else '1' end
 from d;
update sm_md set bcolor = '0' where amd in (select shmd from huhangsa where huha = '0');
update sm_md set bcolor = '12' where mdno between 301 and 340 and bcolor = '1';
